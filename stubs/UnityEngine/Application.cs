// Stand-in for Unity's Application (UnityEngine): facts about the running app. The host and tests set them through
// EngineLoop (Version, SystemLanguage, InternetReachability, DataPath); OpenURL only records the address.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
  public static class Application
  {
    internal static bool s_IsFocused = true;

    public static string version
    {
      get { return EngineLoop.Version; }
    }

    public static int targetFrameRate { get; set; } = -1;

    public static bool isPlaying
    {
      get { return true; }
    }

    public static bool isFocused
    {
      get { return s_IsFocused; }
    }

    public static SystemLanguage systemLanguage
    {
      get { return EngineLoop.SystemLanguage; }
    }

    public static NetworkReachability internetReachability
    {
      get { return EngineLoop.InternetReachability; }
    }

    // "<DataPath>/persistent", made when first asked for.
    public static string persistentDataPath
    {
      get
      {
        string path = Path.Combine(EngineLoop.DataPath, "persistent");
        Directory.CreateDirectory(path);
        return path;
      }
    }

    // The game's own data folder: "<DataPath>/Assets" (as in the editor, where it ends in "Assets").
    public static string dataPath
    {
      get { return Path.Combine(EngineLoop.DataPath, "Assets"); }
    }

    public static void OpenURL(string url)
    {
      EngineLoop.OpenedUrls.Add(url);
    }

    internal static void ResetState()
    {
      s_IsFocused = true;
      EngineLoop.OpenedUrls.Clear();
    }
  }
}
