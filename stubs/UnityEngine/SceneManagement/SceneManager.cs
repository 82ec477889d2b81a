// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): keeps which scenes are open. Scenes are not
// stored here, so a scene loads as an empty one; unloading a scene destroys the root objects that belong to it
// (a new object belongs to the active scene: "Main" at the start; EngineLoop.MoveToScene moves one).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    internal const string FirstScene = "Main";

    internal static readonly List<string> s_Loaded = new List<string> { FirstScene };
    internal static string s_Active = FirstScene;

    public static int sceneCount
    {
      get { return s_Loaded.Count; }
    }

    public static int sceneCountInBuildSettings
    {
      get { return EngineLoop.BuildScenes.Count; }
    }

    public static Scene GetSceneAt(int index)
    {
      return new Scene(s_Loaded[index]);
    }

    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
    {
      return new AsyncOperation(() => LoadNow(sceneName, mode));
    }

    public static AsyncOperation UnloadSceneAsync(string sceneName)
    {
      if (!s_Loaded.Contains(sceneName))
      {
        throw new ArgumentException("Scene to unload is invalid");
      }
      return new AsyncOperation(() => UnloadNow(sceneName));
    }

    [Obsolete("Use SceneManager.UnloadSceneAsync.")]
    public static bool UnloadScene(string sceneName)
    {
      if (!s_Loaded.Contains(sceneName))
      {
        Debug.LogError("Scene to unload is invalid");
        return false;
      }
      UnloadNow(sceneName);
      return true;
    }

    private static void LoadNow(string sceneName, LoadSceneMode mode)
    {
      if (mode == LoadSceneMode.Single)
      {
        EngineLoop.DestroySceneObjects();
        s_Loaded.Clear();
        s_Active = sceneName;
      }
      s_Loaded.Add(sceneName);
    }

    private static void UnloadNow(string sceneName)
    {
      foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
      {
        if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroyOnLoad && go.m_Scene == sceneName)
        {
          Object.DestroyImmediate(go);
        }
      }
      s_Loaded.Remove(sceneName);
      if (s_Active == sceneName && s_Loaded.Count > 0)
      {
        s_Active = s_Loaded[0];
      }
    }

    internal static void ResetState()
    {
      s_Loaded.Clear();
      s_Loaded.Add(FirstScene);
      s_Active = FirstScene;
    }
  }
}
