// The stand-in engine's own frame loop (not a Unity API): keeps the live objects, sends Unity's messages in
// Unity's order, resumes coroutines and Invoke calls, destroys at the end of the frame. The host and the tests
// drive it (Step), clear it (Reset) and set where files live (ResourcesPath, DataPath).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public static class EngineLoop
  {
    public const float FrameTime = 1f / 60f;

    internal sealed class PendingInvoke
    {
      public readonly MonoBehaviour Owner;
      public readonly string Method;
      public readonly float Time;

      public PendingInvoke(MonoBehaviour owner, string method, float time)
      {
        Owner = owner;
        Method = method;
        Time = time;
      }
    }

    private sealed class PendingDestroy
    {
      public Object Target;
      public float Time;
    }

    internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
    internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
    internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
    internal static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
    internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
    private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();

    private static bool s_BuildingScene;
    private static string s_ResourcesPath;
    private static string s_DataPath;

    // Errors and exceptions logged by the game or met by the loop, in order (the host and tests may read them).
    public static readonly List<string> Errors = new List<string>();

    // What Application answers; the host and tests may change them.
    public static string Version = "1.0";
    public static SystemLanguage SystemLanguage = SystemLanguage.English;
    public static NetworkReachability InternetReachability = NetworkReachability.NotReachable;

    // The scenes of the build, by name, in their build order (SceneManager.sceneCountInBuildSettings,
    // SceneUtility.GetScenePathByBuildIndex).
    public static readonly List<string> BuildScenes = new List<string>();

    // Screen size in pixels (Screen.width/height, camera conversions).
    public static int ScreenWidth = 1920;
    public static int ScreenHeight = 1080;

    // The player's input, seen by the game from the next Step on (screen pixels, origin bottom-left).
    public static void TouchDown(int fingerId, Vector2 position)
    {
      Input.TouchDown(fingerId, position);
    }

    public static void TouchMove(int fingerId, Vector2 position)
    {
      Input.TouchMove(fingerId, position);
    }

    public static void TouchUp(int fingerId)
    {
      Input.TouchUp(fingerId);
    }

    // The key reads as pressed (GetKeyDown) in the next frame only.
    public static void PressKey(KeyCode key)
    {
      Input.PressKey(key);
    }

    // Addresses the game asked Application.OpenURL to open, in order.
    public static readonly List<string> OpenedUrls = new List<string>();

    // The folder that Resources.Load reads; by default the first "src/Resources" found walking up from the
    // current directory or from the program's own folder.
    public static string ResourcesPath
    {
      get
      {
        if (s_ResourcesPath == null)
        {
          s_ResourcesPath = FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory) ?? Path.Combine(Directory.GetCurrentDirectory(), "src", "Resources");
        }
        return s_ResourcesPath;
      }
      set
      {
        s_ResourcesPath = value;
        Resources.ClearCache();
      }
    }

    // The folder that holds the PlayerPrefs file (playerprefs.json) and Application.persistentDataPath
    // (its "persistent" subfolder); by default a folder under the temp dir.
    public static string DataPath
    {
      get
      {
        if (s_DataPath == null)
        {
          s_DataPath = Path.Combine(Path.GetTempPath(), "engine-standin-data");
        }
        return s_DataPath;
      }
      set
      {
        s_DataPath = value;
        PlayerPrefs.Unload();
      }
    }

    private static string FindUp(string start)
    {
      for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
      {
        string candidate = Path.Combine(dir.FullName, "src", "Resources");
        if (Directory.Exists(candidate))
        {
          return candidate;
        }
      }
      return null;
    }

    // ---- driving ----

    // Runs one frame of FrameTime seconds: Start, FixedUpdate (as many as fit), the touches' UI events and OnMouse
    // messages, Update, Invoke calls, coroutines, LateUpdate, end-of-frame coroutines, then the destroys that are due.
    public static void Step()
    {
      Time.BeginFrame(FrameTime);
      Input.BeginFrame();
      RunStarts();

      while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f)
      {
        Time.s_FixedTime += Time.fixedDeltaTime;
        Time.s_InFixedStep = true;
        try
        {
          CallOnLive("FixedUpdate");
          Physics2D.Simulate(Time.fixedDeltaTime);
        }
        finally
        {
          Time.s_InFixedStep = false;
        }
      }

      EventSystems.EventSystem.SendPointerEvents();
      RunStarts();
      CallOnLive("Update");
      RunInvokes();
      AsyncOperation.StepAll();
      foreach (Coroutine c in s_Coroutines.ToArray())
      {
        if (c.ReadyAfterUpdate())
        {
          c.Advance();
        }
      }
      CallOnLive("LateUpdate");
      foreach (Coroutine c in s_Coroutines.ToArray())
      {
        if (!c.m_Done && c.m_EndOfFrame)
        {
          c.Advance();
        }
      }
      RunDestroys();
    }

    public static void Step(int frames)
    {
      for (int i = 0; i < frames; i++)
      {
        Step();
      }
    }

    // Runs frames until the given game time in seconds has passed.
    public static void StepSeconds(float seconds)
    {
      Step(Mathf.CeilToInt(seconds / FrameTime - 1e-3f));
    }

    // Builds objects as a scene load does: objects made (or activated) inside build get no messages until it
    // returns, so that their fields and the references between them are set before Awake; then each active
    // object gets Awake and OnEnable, roots first, in the order they were made. Start follows in the next Step.
    public static void BuildScene(Action build)
    {
      bool outer = s_BuildingScene;
      s_BuildingScene = true;
      try
      {
        build();
      }
      finally
      {
        s_BuildingScene = outer;
      }
      if (outer)
      {
        return;
      }
      foreach (GameObject go in s_GameObjects.ToArray())
      {
        if (go.transform.m_Parent == null)
        {
          RefreshActive(go);
        }
      }
      foreach (GameObject go in s_GameObjects.ToArray())
      {
        RefreshActive(go);
      }
    }

    // Sends OnApplicationPause(paused) to the live scripts, as when the app goes to or comes from background.
    public static void ApplicationPause(bool paused)
    {
      CallOnAwake("OnApplicationPause", paused);
    }

    public static void ApplicationFocus(bool focused)
    {
      Application.s_IsFocused = focused;
      CallOnAwake("OnApplicationFocus", focused);
    }

    // Sends OnApplicationQuit, then destroys every object (OnDisable, OnDestroy), as Unity does on exit.
    public static void ApplicationQuit()
    {
      CallOnAwake("OnApplicationQuit", null);
      // The newest objects go first, so the boot scene's managers outlive the world's objects.
      GameObject[] all = s_GameObjects.ToArray();
      System.Array.Reverse(all);
      foreach (GameObject go in all)
      {
        if (!go.m_Destroyed && go.transform.m_Parent == null)
        {
          DestroyNow(go);
        }
      }
      PlayerPrefs.Save();
    }

    // Clears the world for a new test: every object, coroutine, Invoke call and pending destroy is dropped
    // without messages; time, input, loaded resources and the PlayerPrefs read from the file start afresh.
    // ResourcesPath and DataPath are kept.
    public static void Reset()
    {
      foreach (GameObject go in s_GameObjects)
      {
        go.m_Destroyed = true;
        foreach (Component c in go.m_Components)
        {
          c.m_Destroyed = true;
        }
      }
      foreach (ScriptableObject so in s_ScriptableObjects)
      {
        so.m_Destroyed = true;
      }
      s_GameObjects.Clear();
      s_ScriptableObjects.Clear();
      s_Behaviours.Clear();
      s_PendingStart.Clear();
      s_Coroutines.Clear();
      s_Invokes.Clear();
      s_Destroys.Clear();
      Errors.Clear();
      s_BuildingScene = false;
      Time.ResetClock();
      Input.ResetState();
      Random.InitState(0);
      Resources.ClearCache();
      PlayerPrefs.Unload();
      SceneManager.ResetState();
      AsyncOperation.ResetState();
      Application.ResetState();
    }

    // ---- world bookkeeping ----

    internal static void RegisterTree(GameObject go)
    {
      if (!go.m_InWorld)
      {
        go.m_InWorld = true;
        s_GameObjects.Add(go);
      }
      foreach (Transform child in go.transform.m_Children)
      {
        RegisterTree(child.gameObject);
      }
    }

    // Sends the messages that follow a change of activeInHierarchy in this object's subtree.
    internal static void RefreshActive(GameObject go)
    {
      if (!go.m_InWorld || go.m_Destroyed || s_BuildingScene)
      {
        return;
      }
      bool now = go.activeInHierarchy;
      if (now == go.m_ActiveInHierarchy)
      {
        return;
      }
      go.m_ActiveInHierarchy = now;
      foreach (Component c in go.m_Components.ToArray())
      {
        MonoBehaviour mb = c as MonoBehaviour;
        if (mb == null || mb.m_Destroyed)
        {
          continue;
        }
        if (now)
        {
          Activate(mb);
        }
        else
        {
          Deactivate(mb);
        }
        if (go.m_Destroyed || go.m_ActiveInHierarchy != now)
        {
          return;
        }
      }
      foreach (Transform child in go.transform.m_Children.ToArray())
      {
        RefreshActive(child.gameObject);
      }
    }

    internal static void ComponentAdded(Component c)
    {
      MonoBehaviour mb = c as MonoBehaviour;
      if (mb != null && c.gameObject.m_ActiveInHierarchy && !s_BuildingScene)
      {
        Activate(mb);
      }
    }

    private static void Activate(MonoBehaviour mb)
    {
      if (!mb.m_Awoken)
      {
        mb.m_Awoken = true;
        s_Behaviours.Add(mb);
        s_PendingStart.Add(mb);
        mb.CallMessage("Awake");
      }
      if (mb.enabled && !mb.m_OnEnableSent && !mb.m_Destroyed && mb.gameObject.m_ActiveInHierarchy)
      {
        mb.m_OnEnableSent = true;
        mb.CallMessage("OnEnable");
      }
    }

    private static void Deactivate(MonoBehaviour mb)
    {
      if (mb.m_OnEnableSent)
      {
        mb.m_OnEnableSent = false;
        mb.CallMessage("OnDisable");
      }
      mb.StopAllCoroutines();
    }

    internal static void EnabledChanged(Behaviour b)
    {
      MonoBehaviour mb = b as MonoBehaviour;
      if (mb == null || mb.m_Destroyed || !mb.m_Awoken || mb.gameObject == null || !mb.gameObject.m_ActiveInHierarchy)
      {
        return;
      }
      if (mb.enabled && !mb.m_OnEnableSent)
      {
        mb.m_OnEnableSent = true;
        mb.CallMessage("OnEnable");
      }
      else if (!mb.enabled && mb.m_OnEnableSent)
      {
        mb.m_OnEnableSent = false;
        mb.CallMessage("OnDisable");
      }
    }

    private static void RunStarts()
    {
      if (s_PendingStart.Count == 0)
      {
        return;
      }
      foreach (MonoBehaviour mb in s_PendingStart.ToArray())
      {
        if (mb.m_Destroyed)
        {
          s_PendingStart.Remove(mb);
          continue;
        }
        if (mb.isActiveAndEnabled && !mb.m_Started)
        {
          mb.m_Started = true;
          s_PendingStart.Remove(mb);
          mb.CallMessage("Start");
        }
      }
    }

    private static void CallOnLive(string message)
    {
      foreach (MonoBehaviour mb in s_Behaviours.ToArray())
      {
        if (mb.m_Started && !mb.m_Destroyed && mb.enabled && mb.gameObject.m_ActiveInHierarchy && mb.HasMessage(message))
        {
          mb.CallMessage(message);
        }
      }
    }

    private static void CallOnAwake(string message, object argument)
    {
      foreach (MonoBehaviour mb in s_Behaviours.ToArray())
      {
        if (!mb.m_Destroyed && mb.gameObject.m_ActiveInHierarchy)
        {
          if (argument != null)
          {
            mb.CallMessage(message, argument);
          }
          else
          {
            mb.CallMessage(message);
          }
        }
      }
    }

    private static void RunInvokes()
    {
      foreach (PendingInvoke invoke in s_Invokes.ToArray())
      {
        if (invoke.Time > Time.time)
        {
          continue;
        }
        s_Invokes.Remove(invoke);
        if (invoke.Owner.m_Destroyed)
        {
          continue;
        }
        if (!invoke.Owner.HasMessage(invoke.Method))
        {
          Debug.LogError("Trying to Invoke method: " + invoke.Owner.GetType().Name + "." + invoke.Method + " couldn't be called.");
          continue;
        }
        invoke.Owner.CallMessage(invoke.Method);
      }
    }

    // ---- destroying ----

    internal static void QueueDestroy(Object obj, float delay)
    {
      s_Destroys.Add(new PendingDestroy { Target = obj, Time = Time.time + delay });
    }

    private static void RunDestroys()
    {
      foreach (PendingDestroy pending in s_Destroys.ToArray())
      {
        if (pending.Time <= Time.time + 1e-5f)
        {
          s_Destroys.Remove(pending);
          if (!pending.Target.m_Destroyed)
          {
            DestroyNow(pending.Target);
          }
        }
      }
    }

    internal static void DestroyNow(Object obj)
    {
      GameObject go = obj as GameObject;
      if (go != null)
      {
        DestroyGameObject(go);
        return;
      }
      Component c = obj as Component;
      if (c != null)
      {
        if (c is Transform)
        {
          Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
          return;
        }
        DestroyComponent(c);
        return;
      }
      obj.m_Destroyed = true;
      ScriptableObject so = obj as ScriptableObject;
      if (so != null)
      {
        s_ScriptableObjects.Remove(so);
      }
    }

    private static void DestroyGameObject(GameObject go)
    {
      if (go.m_Destroyed)
      {
        return;
      }
      List<GameObject> tree = new List<GameObject>();
      CollectTree(go, tree);
      foreach (GameObject member in tree)
      {
        if (member.m_ActiveInHierarchy && member.m_InWorld)
        {
          foreach (Component c in member.m_Components.ToArray())
          {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.m_Destroyed && mb.m_OnEnableSent)
            {
              mb.m_OnEnableSent = false;
              mb.CallMessage("OnDisable");
            }
          }
        }
      }
      foreach (GameObject member in tree)
      {
        foreach (Component c in member.m_Components.ToArray())
        {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
          {
            mb.CallMessage("OnDestroy");
          }
        }
      }
      foreach (GameObject member in tree)
      {
        member.m_ActiveInHierarchy = false;
        foreach (Component c in member.m_Components)
        {
          ForgetComponent(c);
        }
        member.m_Destroyed = true;
        s_GameObjects.Remove(member);
      }
      if (go.transform.m_Parent != null)
      {
        go.transform.SetParentInternal(null);
      }
    }

    private static void CollectTree(GameObject go, List<GameObject> tree)
    {
      tree.Add(go);
      foreach (Transform child in go.transform.m_Children)
      {
        CollectTree(child.gameObject, tree);
      }
    }

    private static void DestroyComponent(Component c)
    {
      if (c.m_Destroyed)
      {
        return;
      }
      MonoBehaviour mb = c as MonoBehaviour;
      if (mb != null)
      {
        if (mb.m_OnEnableSent)
        {
          mb.m_OnEnableSent = false;
          mb.CallMessage("OnDisable");
        }
        if (mb.m_Awoken)
        {
          mb.CallMessage("OnDestroy");
        }
      }
      ForgetComponent(c);
      c.gameObject.m_Components.Remove(c);
    }

    private static void ForgetComponent(Component c)
    {
      c.m_Destroyed = true;
      MonoBehaviour mb = c as MonoBehaviour;
      if (mb != null)
      {
        foreach (Coroutine routine in s_Coroutines.ToArray())
        {
          if (routine.m_Owner == mb)
          {
            routine.Stop();
          }
        }
        s_Invokes.RemoveAll(i => i.Owner == mb);
        s_Behaviours.Remove(mb);
        s_PendingStart.Remove(mb);
      }
    }

    // Moves a root object into a scene (by name), e.g. world objects made by tests into the world scene that
    // the game loads, so that unloading that scene destroys them.
    public static void MoveToScene(GameObject go, string sceneName)
    {
      go.transform.root.gameObject.m_Scene = sceneName;
    }

    // Destroys every root object that is not kept by DontDestroyOnLoad (a single-mode scene load).
    internal static void DestroySceneObjects()
    {
      foreach (GameObject go in s_GameObjects.ToArray())
      {
        if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
        {
          DestroyNow(go);
        }
      }
    }
  }
}
