/*
 * Editor routine that runs the registry load and save modules between the base Pre/Post hooks.
 */
using UnityEngine;

public class EditorRegistryRoutine : SaveLoadRoutineBase
{
    public override void Load()
    {
        PreLoad();
        new EditorRegistryLoadModule().Load();
        PostLoad();
    }

    public override void Save()
    {
        PreSave();
        new EditorRegistrySaveModule().Save();
        PostSave();
    }
}
