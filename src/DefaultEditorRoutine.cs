/*
 * Editor routine that wraps a default load and a file save in the base Pre/Post hooks. Load takes
 * its world from World.Instance, not from m_World.
 */
using UnityEngine;

public class DefaultEditorRoutine : SaveLoadRoutineBase
{
    protected string m_World;

    public DefaultEditorRoutine(string world)
    {
        m_World = world;
    }

    public override void Load()
    {
        PreLoad();
        new DefaultLoadModule(World.Instance.GetWorld()).Load();
        PostLoad();
    }

    public override void Save()
    {
        PreSave();
        new EditorSaveModule("Default", m_World).Save();
        PostSave();
    }
}
