// Stand-in for Unity's PlayerPrefs (UnityEngine): key/value settings kept in memory and written by Save (and on
// quit) to playerprefs.json in EngineLoop.DataPath, so that a second start reads what the first saved.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
  public static class PlayerPrefs
  {
    private sealed class Store
    {
      public Dictionary<string, int> Ints = new Dictionary<string, int>();
      public Dictionary<string, string> Strings = new Dictionary<string, string>();
    }

    private static Store s_Store;

    internal static string FilePath
    {
      get { return Path.Combine(EngineLoop.DataPath, "playerprefs.json"); }
    }

    private static Store Data
    {
      get
      {
        if (s_Store == null)
        {
          s_Store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : null;
          if (s_Store == null)
          {
            s_Store = new Store();
          }
        }
        return s_Store;
      }
    }

    // Forgets what is in memory (unsaved changes included); the next read loads the file again.
    internal static void Unload()
    {
      s_Store = null;
    }

    private static void Remove(string key)
    {
      Data.Ints.Remove(key);
      Data.Strings.Remove(key);
    }

    public static void SetInt(string key, int value)
    {
      Remove(key);
      Data.Ints[key] = value;
    }

    public static int GetInt(string key)
    {
      return GetInt(key, 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
      int value;
      return Data.Ints.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetString(string key, string value)
    {
      Remove(key);
      Data.Strings[key] = value;
    }

    public static string GetString(string key)
    {
      return GetString(key, string.Empty);
    }

    public static string GetString(string key, string defaultValue)
    {
      string value;
      return Data.Strings.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static bool HasKey(string key)
    {
      return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key);
    }

    public static void Save()
    {
      if (s_Store == null)
      {
        return;
      }
      Directory.CreateDirectory(EngineLoop.DataPath);
      File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
    }
  }
}
