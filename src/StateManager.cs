/*
 * Runs the game as one active state at a time. StateManager destroys the old state and starts the
 * new one on SetState, forwards Update each frame, and asks the state to AutoSave on focus loss,
 * pause or quit. InitialState moves to IntroState or GamePlayState. GamePlayState loads its world
 * asynchronously and finishes in PostLoad, and its OnMap and OnShip fade into IslandState. States
 * reach the manager through m_Parent and share an intro registration on FrameManager.
 */
using UnityEngine;

public class StateManager : AdvancedMonoBehaviour
{
  public static StateManager Instance;

  #region monobehaviour

  protected void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  #endregion monobehaviour

  private GameStateBase m_State;

  /// <summary>
  /// The old state is destroyed first, and SetParent comes before Start because Start may use
  /// m_Parent, as GamePlayState does for its coroutine. When a state calls this from its own
  /// Update, its Destroy runs before that Update returns.
  /// </summary>
  public void SetState(GameStateBase state)
  {
    if (m_State != null)
    {
      m_State.Destroy();
    }
    m_State = state;
    Loger.Log("Game", delegate ()
    {
      return "state start " + state;
    });
    m_State.SetParent(this);
    m_State.Start();
  }

  public GameStateBase GetState()
  {
    return m_State;
  }

  protected void Update()
  {
    if (m_State != null)
    {
      m_State.Update();
    }
  }

  /// <summary>
  /// GamePlayState.AutoSave clears the dirty flag, so of several such events only the first writes
  /// a save unless something changed between them.
  /// </summary>
  protected void OnApplicationFocus(bool focus)
  {
    if (focus == false)
    {
      if (m_State != null)
      {
        m_State.AutoSave();
      }
    }
  }

  protected void OnApplicationPause(bool pause)
  {
    if (pause)
    {
      if (m_State != null)
      {
        m_State.AutoSave();
      }
    }
  }

  protected void OnApplicationQuit()
  {
    if (m_State != null)
    {
      m_State.AutoSave();
    }
  }
}

/// <summary>
/// Starting it loads nothing, and it never polls, saves or opens the island screen, while Destroy
/// still runs the inherited teardown.
/// </summary>
public class EditorGamePlayState : GamePlayState
{
  public EditorGamePlayState(string worldName)
    : base(worldName)
  {
  }

  public EditorGamePlayState(string worldName, int index, float side)
    : base(worldName,index,side,false)
  {
  }

  public override void Start()
  {
  }

  public override void Update()
  {
  }

  public override void OnMap()
  {
  }

  public override void AutoSave()
  {
  }
}

public class GamePlayState : GameStateBase
{
  protected int m_Floor;
  protected float m_X;
  protected string m_WorldName;
  protected bool m_Ship;
  protected WorldAsyncResult m_Result;

  /// <summary>
  /// Floor and position become int.MinValue, so PostLoad's non-negative floor check skips
  /// SwitchFloor.
  /// </summary>
  public GamePlayState(string worldName)
  {
    m_Floor = int.MinValue;
    m_X = int.MinValue;
    m_WorldName = worldName;
  }

  public GamePlayState(string worldName, int floor, float x, bool ship)
  {
    m_Floor = floor;
    m_X = x;
    m_WorldName = worldName;
    m_Ship = ship;
  }

  /// <summary>
  /// An empty current world means none is loaded, so nothing is cleaned. For example, with A loaded
  /// and B requested, A is cleaned and SetWorld(B) starts. With A requested while A is loaded,
  /// PostLoad runs at once.
  /// </summary>
  public override void Start()
  {
    if (App.Instance.UseIntroUnloading)
    {
      GuiManager.Instance.UnLoad();
    }
    InputProcess.Instance.EnableInputs(true);
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = true;

    string world = World.Instance.GetWorld();

    if (world != m_WorldName)
    {
      if (world != string.Empty)
      {
        new SaveLoadRoutineBase().CleanWorld(false);
      }
      m_Result = World.Instance.SetWorld(m_WorldName);
    }
    else
    {
      PostLoad();
      m_Result = null;
    }
  }

  /// <summary>
  /// Once loading finishes, saved progress is loaded unless EmptyWorld is set. PostLoad then runs,
  /// and nulling m_Result stops the polling.
  /// </summary>
  public override void Update()
  {
    if (m_Result != null)
    {
      if (m_Result.IsFinished())
      {
        if (!App.Instance.EmptyWorld)
        {
          new SinglePlayerRoutine(m_WorldName).Load();
        }


        PostLoad();
        m_Result = null;
      }
    }
  }

  /// <summary>
  /// Clearing the dirty flag at the end keeps the state just loaded from being seen as unsaved by
  /// AutoSave.
  /// </summary>
  protected void PostLoad()
  {
    IngameAudio.Instance.ConstructVolume();
    DestinationManager.Instance.m_GameWorldRoot.gameObject.SetActive(true);
    CameraControll.Instance.Enable();
    if (m_Floor >= 0)
    {
      CameraControll.Instance.SwitchFloor(m_Floor, m_X, true);
    }
    GameButtonsAnimator.Instance.Refresh();
    m_Parent.StartCoroutine(GuiCameraMethod());
    if (m_Ship)
    {
      DestinationManager.Instance.m_Ship.InitialSaleIn();
    }
    SaveManager.Instance.ClearDirty();
  }

  /// <summary>
  /// Waits two frames, fades out when the intro is used, and waits for the fader. It then hides the
  /// GUI camera, drops the intro frame registration and starts the volume.
  /// </summary>
  protected System.Collections.IEnumerator GuiCameraMethod()
  {
    yield return new WaitForEndOfFrame();
    yield return new WaitForEndOfFrame();
    if (App.Instance.Intro)
    {
      Fader.Instance.FadeOut();
    }
    while (Fader.Instance.IsOn())
    {
      yield return new WaitForEndOfFrame();
    }
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = false;
    FrameManager.Instance.Unregister("intro");
    IngameAudio.Instance.StartVolume();
  }

  /// <summary>
  /// Registers intro again, matching what InitialState set up. StopAllCoroutines halts a pending
  /// GuiCameraMethod, which would otherwise hide the GUI camera after this state has gone.
  /// </summary>
  public override void Destroy()
  {
    FrameManager.Instance.Clear();
    FrameManager.Instance.Register("intro");
    CameraControll.Instance.Disable();
    InputProcess.Instance.EnableInputs(false);
    DestinationManager.Instance.m_GameWorldRoot.gameObject.SetActive(false);
    m_Parent.StopAllCoroutines();
    if (App.Instance.UseIntroUnloading)
    {
      GuiManager.Instance.Load();
    }
  }

  /// <summary>
  /// After the fade-in, the world is saved and replaced by an IslandState whose back state is a
  /// fresh GamePlayState for the same world, with no floor or ship data. OnShip differs only in
  /// passing ship as true.
  /// </summary>
  public virtual void OnMap()
  {
    IngameAudio.Instance.StopVolume();
    m_Parent.StopAllCoroutines();
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = true;
    Fader.Instance.FadeIn(delegate ()
    {
      AutoSave();
      StateManager.Instance.SetState(new IslandState(new GamePlayState(m_WorldName), GameStateAnimationValue.StaticOn, false));
      Fader.Instance.FadeOut();
    });
  }

  public virtual void OnShip()
  {
    IngameAudio.Instance.StopVolume();
    m_Parent.StopAllCoroutines();
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = true;
    Fader.Instance.FadeIn(delegate ()
    {
      AutoSave();
      StateManager.Instance.SetState(new IslandState(new GamePlayState(m_WorldName), GameStateAnimationValue.StaticOn, true));
      Fader.Instance.FadeOut();
    });
  }

  /// <summary>
  /// Outside EmptyWorld, a save is written only in play mode with unsaved changes, but the dirty
  /// flag is cleared in every case.
  /// </summary>
  public override void AutoSave()
  {
    InputProcess.Instance.ForceAllUp();
    if (!App.Instance.EmptyWorld)
    {
      if (App.Instance.PlayMode)
      {
        if (SaveManager.Instance.IsDirty())
        {
          new SinglePlayerRoutine(m_WorldName).Save();
        }
      }
      SaveManager.Instance.ClearDirty();
    }
  }
}

/// <summary>
/// m_Parent stays null until StateManager.SetState calls SetParent, so SetState here works only
/// from Start onward.
/// </summary>
public class GameStateBase
{
  protected StateManager m_Parent;
  protected GameStateProcessType m_Process;

  public virtual void Start()
  {
  }

  public virtual void Destroy()
  {
  }

  public virtual void Update()
  {
  }

  public void SetParent(StateManager parent)
  {
    m_Parent = parent;
  }

  protected void SetState(GameStateBase state)
  {
    m_Parent.SetState(state);
  }

  public virtual void AutoSave()
  {
  }

  protected void SetGui(bool e)
  {
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = e;
    GlobalDestinationManager.Instance.m_EventSystem.enabled = e;
  }
}

public class InitialState : GameStateBase
{
  protected GameObject m_Precache;
  protected int m_Frames = 1;

  public override void Start()
  {
    FrameManager.Instance.Register("intro");
    if (App.Instance.Intro)
    {
      GuiManager.Instance.Load();
    }
  }

  /// <summary>
  /// m_Frames starts at 1, so the first Update after Start reaches 0 and switches state; a start of
  /// 3 would switch on the third Update.
  /// </summary>
  public override void Update()
  {
    m_Frames -= 1;
    if (m_Frames == 0)
    {
      if (App.Instance.Intro)
      {
        SetState(new IntroState(GameStateAnimationValue.StartInAnimation));
      }
      else
      {
        SetState(new GamePlayState(App.Instance.DefaultWorld));
      }
    }
  }

  public override void Destroy()
  {
    InputProcess.Instance.EnableInputs(false);
    if (Intro.Instance != null)
    {
      Intro.Instance.Disable(true);
    }
    if (IslandSelection.Instance != null)
    {
      IslandSelection.Instance.Disable();
    }
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = false;
    GlobalDestinationManager.Instance.m_EventSystem.enabled = false;
  }
}

public class IntroState : GameStateBase
{
  protected GameStateAnimationValue m_StartValue;
  public IntroState(GameStateAnimationValue startValue)
  {
    m_StartValue = startValue;
  }

  /// <summary>
  /// The Preloader scene is unloaded after the global fade-out, and only when a GlobalFader exists.
  /// </summary>
  public override void Start()
  {
    base.Start();
    GuiManager.Instance.Set("GrownUps", "GrownUps", GlobalDestinationManager.Instance.m_Services);
    if (App.Instance.Services)
    {
      GuiManager.Instance.Set("MoreApps", "MoreApps", GlobalDestinationManager.Instance.m_Services);
    }
    Intro.Instance.Enable(m_StartValue);
    SetGui(true);
    if (GlobalFader.Instance != null)
    {
      GlobalFader.Instance.FadeOut(delegate ()
      {
        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("Preloader");
      });
    }
  }

  public override void Destroy()
  {
    GuiManager.Instance.UnSet("GrownUps");
    GuiManager.Instance.UnSet("MoreApps");
    Intro.Instance.Disable(false);
    Debug.Log("Disable more apps button here");
    SetGui(false);
  }
}

public class IslandState : GameStateBase
{
  protected GameStateBase m_BackState;
  protected GameStateAnimationValue m_Anim;
  protected bool m_Ship;

  public IslandState(GameStateBase backState, GameStateAnimationValue anim, bool ship)
  {
    m_BackState = backState;
    m_Anim = anim;
    m_Ship = ship;
  }

  /// <summary>
  /// Coming from a GamePlayState or a subclass disables the intro; the ship flag is set before
  /// Enable.
  /// </summary>
  public override void Start()
  {
    if (m_BackState is GamePlayState)
    {
      Intro.Instance.Disable(true);
    }
    IslandSelection.Instance.SetShip(m_Ship);
    IslandSelection.Instance.Enable(m_Anim);
    SetGui(true);
  }

  public override void Destroy()
  {
    SetGui(false);
  }

  public GameStateBase GetBackState() { return m_BackState; }
}

public class LevelSelectionState : GameStateBase
{
  protected GameStateBase m_BackState;
  protected string m_World;

  public LevelSelectionState(GameStateBase backState, string world)
  {
    m_BackState = backState;
    m_World = world;
  }

  public override void Start()
  {
    base.Start();
    GuiManager.Instance.SetLevelSelection("Island_" + m_World);
    LevelSelection.Instance.Enable();
    SetGui(true);
  }

  public override void Destroy()
  {
    SetGui(false);
    LevelSelection.Instance.Disable();
  }

  /// <summary>
  /// Restarts the stored back state itself, so its Start runs again on the same object.
  /// </summary>
  public void OnBack()
  {
    SetState(m_BackState);
  }
}

/// <summary>
/// Re-enters the loaded world without loading or reading saves, skipping PostLoad's volume, floor,
/// ship and dirty-flag steps.
/// </summary>
public class ResumeGameState : GamePlayState
{
  public ResumeGameState()
    : base(World.Instance.GetWorld())
  {
  }

  public override void Start()
  {
    CameraControll.Instance.Enable();
    InputProcess.Instance.EnableInputs(true);
    GlobalDestinationManager.Instance.m_GuiCamera.enabled = true;
    DestinationManager.Instance.m_GameWorldRoot.gameObject.SetActive(true);
    GameButtonsAnimator.Instance.Refresh();
    m_Parent.StartCoroutine(GuiCameraMethod());
  }
}
