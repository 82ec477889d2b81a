/*
 * Stores the full scene JSON from FullSaveModule in the registry under the key FullSave, then logs
 * it.
 */
using UnityEngine;

public class EditorRegistrySaveModule : FullSaveModule
{
    public override void Save()
    {
        string json = BuilSaveJson();

        RegistryManager.Instance.Registry().Save("FullSave", json);

        Debug.Log("Save full to registry");
    }
}
