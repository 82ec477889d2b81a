/*
 * Stores each key as a UTF-8 file next to the project folder, with the path derived from
 * Application.dataPath. Save and load errors are logged, while Remove discards them silently. Load
 * returns an empty string when the file is absent or unreadable.
 */
using System;
using System.IO;
using UnityEngine;

public class PcRegistryType : RegistryTypeBase {
  public override void Save(string key, string data) {
    try {
      File.WriteAllBytes(GetPath(key), System.Text.Encoding.UTF8.GetBytes(data));
    } catch (System.Exception e) {
      Debug.Log(e.Message);
    }
    
  }

  public override string Load(string key) {
    try {
      var path = GetPath(key);
      if (File.Exists(path)) {
        byte[] bytes = File.ReadAllBytes(path);
        return System.Text.Encoding.UTF8.GetString(bytes);
      }
    } catch (System.Exception e) {
      Debug.Log(e.Message);
    }
    return string.Empty;
  }

  public override void Remove(string key) {
    try {
      string path = GetPath(key);
      if (File.Exists(path)) {
        File.Delete(path);
      }
    } catch (System.Exception ex) {
    }
  }

  private static string GetPath(string key) {
    // Removing "Assets/" turns "/Project/Assets/keychain-x.dat" into "/Project/keychain-x.dat".
    // Replace removes every occurrence, including any inside parent folder names or the key.
    return (Application.dataPath + "/keychain-" + key + ".dat").Replace("Assets/", "");
  }

}
