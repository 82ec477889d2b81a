/*
 * Loads the full save stored under the "FullSave" key in the active registry backend. An empty
 * result or any exception is reported as JsonNotExist.
 */
using System;
public class EditorRegistryLoadModule : FullLoadModule {
  override public LoadResult Load() {
    String data = string.Empty;
    try {
      data = RegistryManager.Instance.Registry().Load("FullSave");
      if (data == string.Empty) {
        return LoadResult.JsonNotExist;
      }
    } catch (System.Exception ex) {
      return LoadResult.JsonNotExist;
    }
    return Load(data);
  }
}
