using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A save or load of the world with the calls the objects get around it, and the cleaning that
/// goes with leaving a world, freeing memory and a new version of the saves.
/// </summary>
public class SaveLoadRoutineBase
{
  public virtual void Load()
  {
  }

  public virtual void Save()
  {
  }

  protected void PreLoad()
  {
    RunOnObjects(o => o.PreLoad());
  }

  protected void PostLoad()
  {
    RunOnObjects(o => o.PostLoad());
  }

  protected void PreSave()
  {
    RunOnObjects(o => o.PreSave());
  }

  protected void PostSave()
  {
    RunOnObjects(o => o.PostSave());
  }

  /// <summary>
  /// Runs f on the interactable parts of every object of the world, each part once (with the
  /// object that it belongs to).
  /// </summary>
  protected void RunOnObjects(ComponentRunnerDelegate<InteractableObject>.Run f)
  {
    if (RegisterManager.Instance == null)
    {
      return;
    }

    foreach (ObjectBase o in RegisterManager.Instance.GetComponent<AllObjectsRegistrator>().GetObjectsArrayCopy())
    {
      if (o == null)
      {
        continue;
      }
      foreach (InteractableObject i in GameObjectHelper.FindComponentsWithTreeException<InteractableObject, ObjectBase>(o.transform))
      {
        f(i);
      }
    }
  }

  /// <summary>
  /// Removes the dynamic objects of the world that is left, wherever they are, at once or at the
  /// end of the frame.
  /// </summary>
  public void CleanWorld(bool immediate)
  {
    if (RegisterManager.Instance == null)
    {
      return;
    }

    foreach (DynamicObject o in RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().GetObjectsArrayCopy())
    {
      if (o == null)
      {
        continue;
      }
      o.Disable();
      if (immediate)
      {
        UnityEngine.Object.DestroyImmediate(o.gameObject);
      }
      else
      {
        UnityEngine.Object.Destroy(o.gameObject);
      }
    }
  }

  public void FreeUpMemory()
  {
    Resources.UnloadUnusedAssets();
    GC.Collect();
  }

  /// <summary>
  /// Removes the saves (of the worlds of the build and the shared one) written by another version
  /// of the saves than the given one.
  /// </summary>
  public void ResetSavesByVersion(string version)
  {
    RegistryTypeBase registry = RegistryManager.Instance.Registry();

    List<string> keys = new List<string>();
    for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
    {
      keys.Add("Save_" + Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i)));
    }
    keys.Add("ProjectShare");

    foreach (string key in keys)
    {
      string json = registry.Load(key);
      if (json == string.Empty)
      {
        continue;
      }

      SaveVersionData data = null;
      try
      {
        data = JsonUtility.FromJson<SaveVersionData>(json);
      }
      catch (Exception e)
      {
        Debug.Log(e.Message);
      }

      if (data == null || data.Version != version)
      {
        registry.Remove(key);
        Debug.Log("save reset: " + key);
      }
    }
  }
}
