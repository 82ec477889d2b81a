/*
 * Loads the default save for a world bundled under Resources and hands its text to the inherited
 * Load(string).
 */
using System;
using System.Linq;
using UnityEngine;

public class DefaultLoadModule : FullLoadModule {
  protected string m_Path;
  protected string m_World;

  public DefaultLoadModule(string world) {
    m_World = world;
  }

  override public LoadResult Load() {
    String data = string.Empty;
    try {
      var taArray = Resources.LoadAll<TextAsset>("Save/" + m_World + "/Default").ToList();
      // Sorts names in descending order, so index 0 is the alphabetically last asset. For names
      // "v1" and "v2" this picks "v2". An empty folder makes the index throw, which is reported as
      // JsonNotExist.
      taArray.Sort((x, y) => y.name.CompareTo(x.name));
      data = taArray[0].text;
    } catch (System.Exception ex) {
      return LoadResult.JsonNotExist;
    }
    return Load(data);
  }
}
