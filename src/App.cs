using UnityEngine;

/// <summary>
/// The boot object: holds the settings of the build that the rest of the game reads, and sets the
/// game's states going.
/// </summary>
public class App : AdvancedMonoBehaviour
{
  public static App Instance;

  // Version written into the saves; the saves are reset by it when a new version starts.
  public string SaveFileVersion = "1";
  // The world is saved when it is left, paused or quit.
  public bool PlayMode = true;

  // Start with the intro screen; without it the game goes straight into DefaultWorld.
  public bool Intro = true;
  public string DefaultWorld = "Castle";
  // The world is played without loading or writing its save.
  public bool EmptyWorld = false;
  // The intro and map screens are unloaded while in a world and loaded again on leaving it.
  public bool UseIntroUnloading = true;

  // Ads, analytics, remote config, purchases and the more apps screen.
  public bool Services = true;
  public bool DisableAds = false;
  public bool Vibration = true;
  // Every lock of the game is open.
  public bool AllFree = false;

  // Objects are ordered in depth through the ZetArrangerRegistrator.
  public bool ZetSpacing = true;

  protected void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  public override void Start()
  {
    Loger.Log("Game", () => { return "app start, version " + Application.version; });
    StateManager.Instance.SetState(new InitialState());
  }
}
