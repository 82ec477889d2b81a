/*
 * Stores each key as a text file in a fixed folder inside the device's external-storage Documents
 * directory, which it finds through Android's Java Environment class. Save, Load and Remove all
 * validate that folder first. Every exception is swallowed, so callers get no error signal, and
 * Load returns an empty string instead.
 */
using System;
using System.IO;
using UnityEngine;

public class AndroidRegistryType : RegistryTypeBase {
  public override void Save(string key, string data) {
    try {
      if (DirectoryValidation()) {
        File.WriteAllText(GetAndroidExternalStoragePath() + "/Documents/Ellemex/" + key + ".txt", data);
      }
    } catch (System.Exception ex) {
    }
  }

  public override string Load(string key) {
    try {
      if (DirectoryValidation()) {
        return File.ReadAllText(GetAndroidExternalStoragePath() + "/Documents/Ellemex/" + key + ".txt");
      }
    } catch (System.Exception ex) {
    }
    // Reached when the folder is unavailable or reading fails. An empty result is how callers such
    // as EditorRegistryLoadModule recognise that no data exists.
    return string.Empty;
  }

  public override void Remove(String key) {
    try {
      if (DirectoryValidation()) {
        File.Delete(GetAndroidExternalStoragePath() + "/Documents/Ellemex/" + key + ".txt");
      }
    } catch (System.Exception ex) {
    }
  }

  /// <summary>
  /// Returns false without creating anything when Documents itself is missing. Only the leaf folder
  /// is created on demand, and the final Exists check confirms that the creation worked.
  /// </summary>
  protected Boolean DirectoryValidation() {
    var pathDocu = GetAndroidExternalStoragePath() + "/Documents";
    if (!Directory.Exists(pathDocu)) {
      return false;
    }
    var pathDocuEllemex = pathDocu + "/Ellemex";
    if (!Directory.Exists(pathDocuEllemex)) {
      Directory.CreateDirectory(pathDocuEllemex);
    }
    return Directory.Exists(pathDocuEllemex);
  }

  /// <summary>
  /// Calls Environment.getExternalStorageDirectory().getAbsolutePath() through JNI. Any failure,
  /// such as running off-device, yields an empty string.
  /// </summary>
  protected String GetAndroidExternalStoragePath() {
    try {
      AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
      return jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory", new object[0]).Call<string>("getAbsolutePath", new object[0]);
    } catch (System.Exception ex) {
    }
    return string.Empty;
  }

  /// <summary>
  /// Reports whether the package manager returns a launch intent for the given package id. Unlike
  /// the other members, it does not catch exceptions.
  /// </summary>
  protected Boolean Installed(String id) {
    var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").CallStatic<AndroidJavaObject>("currentActivity");
    var manager = activity.Call<AndroidJavaObject>("getPackageManager");
    var intent = manager.Call<AndroidJavaObject>("getLaunchIntentForPackage", id);
    Debug.Log("::::: launch intent " + intent);
    return intent != null;
  }
}
