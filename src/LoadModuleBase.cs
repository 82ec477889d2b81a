using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a world's save (SaveData as JSON) into the loaded world: the dynamic objects are found
/// (by id), taken from the object pool or created from their prefab, put back under their parent
/// with their transform, the world's dynamic objects that the save no longer holds are removed,
/// then the states of the objects are applied and the camera is put back.
/// </summary>
public class LoadModuleBase : SaveManagerModuleBase
{
  // Spare objects of the object pool, by their id without its instance part.
  protected Dictionary<string, List<ObjectBase>> m_Pooled = new Dictionary<string, List<ObjectBase>>();
  // Objects placed by this load.
  protected HashSet<ObjectBase> m_Loaded = new HashSet<ObjectBase>();

  public virtual LoadResult Load()
  {
    return LoadResult.JsonNotExist;
  }

  protected LoadResult Load(string json)
  {
    SaveData data = null;
    try
    {
      data = JsonUtility.FromJson<SaveData>(json);
    }
    catch (Exception e)
    {
      Debug.LogException(e);
    }

    if (data == null)
    {
      return LoadResult.Error;
    }

    Load(data);
    return LoadResult.JsonLoaded;
  }

  protected virtual void Load(SaveData data)
  {
    DynamicObject[] worldObjects = RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().GetObjectsArrayCopy();

    AccuairePool();
    LoadDynamicObjectsWithoutStates(data);

    foreach (DynamicObject o in worldObjects)
    {
      if (o != null && !m_Loaded.Contains(o))
      {
        o.Disable();
        GameObjectHelper.Destroy(o.gameObject);
      }
    }

    LoadObjectsStates(data);
    LoadCamera(data);
  }

  /// <summary>
  /// Takes the objects kept in the object pool as spares for this load.
  /// </summary>
  protected void AccuairePool()
  {
    m_Pooled.Clear();

    GameObject pool = GlobalDestinationManager.Instance != null ? GlobalDestinationManager.Instance.m_ObjectPool : null;
    if (pool == null)
    {
      return;
    }

    foreach (Transform child in GameObjectHelper.GetChildTransforms(pool.transform))
    {
      ObjectBase o = child.GetComponent<ObjectBase>();
      if (o != null)
      {
        string id = RegistratorNamesAndIds.TruncateId(o.GetId());
        if (!m_Pooled.ContainsKey(id))
        {
          m_Pooled[id] = new List<ObjectBase>();
        }
        m_Pooled[id].Add(o);
      }
    }
  }

  /// <summary>
  /// The object a saved dynamic object is loaded into: the one of the world with its id, a spare
  /// of the pool of its kind, or a new one from its prefab.
  /// </summary>
  protected virtual GameObject GetObjectSource(DynamicObjectSaveData e)
  {
    ObjectBase act = RegisterManager.Instance.GetComponent<AllObjectsRegistrator>().GetObjectByKey(e.Id);
    if (act != null)
    {
      return act.gameObject;
    }

    string id = RegistratorNamesAndIds.TruncateId(e.Id);
    List<ObjectBase> list;
    if (m_Pooled.TryGetValue(id, out list) && list.Count > 0)
    {
      GameObject pooled = list[list.Count - 1].gameObject;
      list.RemoveAt(list.Count - 1);
      if (list.Count == 0)
      {
        m_Pooled.Remove(id);
      }
      pooled.SetActive(true);
      return pooled;
    }

    GameObject prefab = PrefabsManager.Instance != null ? PrefabsManager.Instance.GetPrefab(id) : null;
    if (prefab != null)
    {
      return GameObject.Instantiate(prefab);
    }

    return null;
  }

  protected void LoadDynamicObjectsWithoutStates(SaveData data)
  {
    if (data.DynamicObjects == null)
    {
      return;
    }

    // First every object is found and named, so that the parents named in the paths exist
    // whatever the order of the save.
    List<KeyValuePair<DynamicObjectSaveData, ObjectBase>> placed = new List<KeyValuePair<DynamicObjectSaveData, ObjectBase>>();
    foreach (DynamicObjectSaveData e in data.DynamicObjects)
    {
      GameObject g = GetObjectSource(e);
      ObjectBase o = g != null ? g.GetComponent<ObjectBase>() : null;
      if (o == null)
      {
        Debug.LogWarning("load: no object for " + e.Id);
        continue;
      }
      if (o.GetId() != e.Id)
      {
        o.SetId(e.Id);
      }
      m_Loaded.Add(o);
      placed.Add(new KeyValuePair<DynamicObjectSaveData, ObjectBase>(e, o));
    }

    foreach (var p in placed)
    {
      DynamicObjectSaveData e = p.Key;
      Transform t = p.Value.transform;
      Transform parent = FindPath(e.Path);
      if (parent == null && !string.IsNullOrEmpty(e.Path))
      {
        Debug.LogWarning("load: no parent " + e.Path + " for " + e.Id);
        parent = t.parent;
      }
      t.SetParent(parent, false);
      t.localPosition = (Vector3)e.Position;
      t.localRotation = Quaternion.Euler((Vector3)e.Rotation);
      t.localScale = (Vector3)e.Scale;
    }
  }

  protected void LoadObjectsStates(SaveData data)
  {
    if (data.ObjectsStates == null)
    {
      return;
    }

    AllObjectsRegistrator all = RegisterManager.Instance.GetComponent<AllObjectsRegistrator>();
    foreach (ObjectsStatesSaveData os in data.ObjectsStates)
    {
      ObjectBase o = all.GetObjectByKey(os.Id);
      if (o == null || os.States == null)
      {
        continue;
      }

      foreach (StateSaveData s in os.States)
      {
        Transform t = string.IsNullOrEmpty(s.Path) ? o.transform : o.transform.Find(s.Path);
        if (t == null)
        {
          continue;
        }

        Component[] l = t.GetComponents(typeof(InteractableObject));
        Type type = Type.GetType(s.Type);
        if (s.ComponentIndex < 0 || s.ComponentIndex >= l.Length || type == null)
        {
          continue;
        }

        StateMicroSaveData state = JsonUtility.FromJson(s.Json, type) as StateMicroSaveData;
        ((InteractableObject)l[s.ComponentIndex]).ApplyState(state);
      }
    }
  }

  protected void LoadCamera(SaveData data)
  {
    if (CameraControll.Instance == null)
    {
      return;
    }

    CameraControll.Instance.SwitchFloor(data.Floor, data.CameraPosition.x, true);
    CameraControll.Instance.GetCamera().transform.localPosition = (Vector3)data.CameraPosition;
  }

  /// <summary>
  /// The transform of a save path (see ObjectBase.GetSavePath): "(id)/child/path" under an object,
  /// or "root/child/path" from a root of the loaded scenes.
  /// </summary>
  protected Transform FindPath(string path)
  {
    if (string.IsNullOrEmpty(path))
    {
      return null;
    }

    if (path.StartsWith("("))
    {
      int end = path.IndexOf(')');
      ObjectBase parent = RegisterManager.Instance.GetComponent<AllObjectsRegistrator>().GetObjectByKey(path.Substring(1, end - 1));
      if (parent == null)
      {
        return null;
      }
      string rest = path.Substring(end + 1).TrimStart('/');
      return rest.Length == 0 ? parent.transform : parent.transform.Find(rest);
    }

    int slash = path.IndexOf('/');
    string rootName = slash < 0 ? path : path.Substring(0, slash);
    string childPath = slash < 0 ? string.Empty : path.Substring(slash + 1);
    for (int i = 0; i < SceneManager.sceneCount; i++)
    {
      foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
      {
        if (root.name == rootName)
        {
          Transform t = childPath.Length == 0 ? root.transform : root.transform.Find(childPath);
          if (t != null)
          {
            return t;
          }
        }
      }
    }
    return null;
  }
}
