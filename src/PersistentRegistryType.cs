/*
 * Stores each key as a UTF-8 file in Application.persistentDataPath, Unity's writable
 * per-application folder. RegistryManager selects this backend. Every failure is logged and
 * swallowed, and Load returns an empty string for a missing or unreadable file.
 */
using System;
using System.IO;
using UnityEngine;

public class PersistentRegistryType : RegistryTypeBase
{
    /// <summary>
    /// The file name is "keychain-", then the key, then ".dat". The key is not escaped, so
    /// characters that are invalid in file names make the IO call throw, and the error is logged.
    /// </summary>
    private static string GetPath(string key)
    {
      return Application.persistentDataPath + "/keychain-" + key + ".dat";
    }

    public override void Save(string key, string data)
    {
        try
        {
            // Overwrites any existing file for the key.
            File.WriteAllBytes(PersistentRegistryType.GetPath(key), System.Text.Encoding.UTF8.GetBytes(data));
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

    }

    public override string Load(string key)
    {
        try
        {
            var path = PersistentRegistryType.GetPath(key);
            // A missing file is the normal "nothing saved" case and returns an empty string
            // without logging.
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
              return System.Text.Encoding.UTF8.GetString(bytes);
            }
        }
        catch(Exception e)
        {
          Debug.Log(e.Message);
        }
        return string.Empty;
    }

    public override void Remove(String key)
    {
        try
        {
          string path = GetPath(key);
          if (File.Exists(path))
          {
            File.Delete(path);
          }
        }
        catch (Exception e)
        {
          Debug.Log(e.Message);
        }
    }
}
