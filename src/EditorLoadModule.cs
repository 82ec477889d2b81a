/*
 * Reads the save text from the project's Resources/Save/<world>/<path> folder through plain
 * file-system paths, so it only works where that project folder exists on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class EditorLoadModule : FullLoadModule {
  protected String m_World;
  protected String m_Path;

  public EditorLoadModule(String path, String world) {
    m_Path = path;
    m_World = world;
  }

  override public LoadResult Load() {
    String data = string.Empty;
    try {
      var files = new List<string>();
      foreach (var file in Directory.GetFiles("Assets/Resources/" + "Save/" + m_World + "/" + m_Path)) {
        if (file.EndsWith(".txt")) {
          files.Add(file);
        }
      }
      // The file that sorts last as a string is read. For example, "save_10.txt" sorts before
      // "save_9.txt". If there are no .txt files, the index throws and the method returns
      // JsonNotExist.
      files.Sort();
      data = File.ReadAllText(files[files.Count - 1]);
    } catch (System.Exception ex) {
      return LoadResult.JsonNotExist;
    }
    return Load(data);
  }
}
