/*
 * Loads a shared project from the ProjectShare registry key and passes the JSON to the base
 * Load(string). Load(SaveData) fills m_Pooled through AccuairePool, places the dynamic objects and
 * then applies the saved states. GetObjectSource supplies the GameObject for each saved entry. It
 * first takes one from m_Pooled by truncated id, then looks for a registered object, then creates
 * a new instance of a prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProjectShareLoadModule : LoadModuleBase
{
    public override LoadResult Load()
    {
        string json = string.Empty;

        // An empty string and any exception from the registry both return JsonNotExist, so a
        // missing key and a read failure look the same to the caller.
        try
        {
            json = RegistryManager.Instance.Registry().Load("ProjectShare");
            if (json == string.Empty)
            {
                return LoadResult.JsonNotExist;
            }
        }
        catch (Exception)
        {
            return LoadResult.JsonNotExist;
        }

        return Load(json);
    }

    protected override void Load(SaveData data)
    {
        AccuairePool();
        LoadDynamicObjectsWithoutStates(data);
        LoadObjectsStates(data);
    }

    protected override GameObject GetObjectSource(DynamicObjectSaveData e)
    {
        GameObject gameObject = null;
        string id = RegistratorNamesAndIds.TruncateId(e.Id);
        // Pooled objects are taken from the end of the list, and an emptied list is removed.
        // Example: with two pooled objects for an id, the first two entries take them last-first,
        // and the third entry falls through to the registry/prefab path. A list that is already
        // empty yields null for that entry.
        if(m_Pooled.ContainsKey(id))
        {
            var list = m_Pooled[id];
            if (list.Count > 0)
            {
                gameObject = list[list.Count - 1].gameObject;
                list.RemoveAt(list.Count - 1);
            }

           if( list.Count == 0)
            {
                m_Pooled.Remove(id);
            }
        }
        else
        {
            // This lookup uses the full untruncated id, while the prefab lookup uses the truncated
            // one. Null is returned when neither finds anything.
            ObjectBase act = RegisterManager.Instance.GetComponent<AllObjectsRegistrator>().GetObjectByKey(e.Id);

            if (act != null)
            {
                gameObject = act.gameObject;
            }
            
            if (gameObject == null)
            {
                var go = PrefabsManager.Instance.GetPrefab(id);
                if (go != null)
                {
                    gameObject = GameObject.Instantiate(go);
                }

            }
        }

        return gameObject;
    }
}
