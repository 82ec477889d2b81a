/*
 * Saves the full scene under the registry key Save_<world>, leaving out any dynamic object in
 * m_SkipObjects.
 */
using System.Collections.Generic;
using UnityEngine;


public class ReleaseSaveModule : FullSaveModule
{
    protected string m_World;
    protected HashSet<DynamicObject> m_SkipObjects = new HashSet<DynamicObject>();

    public ReleaseSaveModule(string world)
    {
        m_World = world;
    }

    public override void Save()
    {
        RegistryManager.Instance.Registry().Save("Save_" + m_World, BuilSaveJson());
    }

    protected override DynamicObjectSaveData SaveDynamicObject(DynamicObject o)
    {
        if (m_SkipObjects.Contains(o))
        {
            // Returning null makes BuildSaveDataForDynamic drop the object and its states.
            return null;
        }
        return base.SaveDynamicObject(o);
    }

    public void SetSkipDynamicObjects(HashSet<DynamicObject> set)
    {
        // The set is kept by reference and replaces the default empty one, so later changes to it
        // affect later saves.
        m_SkipObjects = set;
    }
}
