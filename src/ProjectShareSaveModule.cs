/*
 * Saves only the objects from ProjectShareSaveManager.GetPhysicalyObjects, with their states,
 * under the ProjectShare registry key. Camera and floor are left unset. Each object passed to
 * SaveDynamicObject is recorded in m_SavedObjects.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectShareSaveModule : SaveModuleBase
{
    /// <summary>
    /// The set is never cleared in this class, so it grows across saves on the same instance.
    /// GetSavedObjects returns this set itself.
    /// </summary>
    protected HashSet<DynamicObject> m_SavedObjects = new HashSet<DynamicObject>();

    public override void Save()
    {
        RegistryManager.Instance.Registry().Save("ProjectShare", BuilSaveJson());
    }

    public override string BuilSaveJson()
    {
        var data = new SaveData();
        data.Version = App.Instance.SaveFileVersion;

        DynamicObject[] objectsToShare = ProjectShareSaveManager.Instance.GetPhysicalyObjects();

        BuildSaveDataForDynamic(objectsToShare, data);

        return JsonUtility.ToJson(data);
    }

    protected override DynamicObjectSaveData SaveDynamicObject(DynamicObject o)
    {
        m_SavedObjects.Add(o);
        return base.SaveDynamicObject(o);
    }

    public HashSet<DynamicObject> GetSavedObjects()
    {
        return m_SavedObjects;
    }
}
