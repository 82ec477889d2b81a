// Stand-in for the iOS keychain plugin's Keychain (FSG.iOSKeychain): values kept per service in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace FSG.iOSKeychain
{
  public static class Keychain
  {
    private static string FilePath
    {
      // Values lie in this file as plain text, unlike the iOS keychain, which stores them
      // encrypted.
      get { return Path.Combine(Application.persistentDataPath, "keychain.json"); }
    }

    public static void SetValue(string key, string value, string service)
    {
      Dictionary<string, Dictionary<string, string>> all = Read();
      Dictionary<string, string> values;
      if (!all.TryGetValue(service, out values))
      {
        values = new Dictionary<string, string>();
        all[service] = values;
      }
      values[key] = value;
      Write(all);
    }

    public static string GetValue(string key, string service)
    {
      Dictionary<string, string> values;
      string value;
      if (Read().TryGetValue(service, out values) && values.TryGetValue(key, out value))
      {
        return value;
      }
      return string.Empty;
    }

    public static void DeleteValue(string key, string service)
    {
      Dictionary<string, Dictionary<string, string>> all = Read();
      Dictionary<string, string> values;
      if (all.TryGetValue(service, out values) && values.Remove(key))
      {
        Write(all);
      }
    }

    private static Dictionary<string, Dictionary<string, string>> Read()
    {
      if (File.Exists(FilePath))
      {
        Dictionary<string, Dictionary<string, string>> all = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(FilePath));
        if (all != null)
        {
          return all;
        }
      }
      return new Dictionary<string, Dictionary<string, string>>();
    }

    private static void Write(Dictionary<string, Dictionary<string, string>> all)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
      File.WriteAllText(FilePath, JsonConvert.SerializeObject(all, Formatting.Indented));
    }
  }
}
