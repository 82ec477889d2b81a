/*
 * Writes the full scene JSON to a text file under Assets/Resources/Save/<world>/<path>/. The value
 * from EpochTime.GetTime starts the file name, followed by the world name.
 */
using UnityEngine;
using System.IO;

public class EditorSaveModule : FullSaveModule
{
    private string m_Path;
    protected string m_World;

    public EditorSaveModule(string path, string world)
    {
        m_Path = path;
        m_World = world;
    }

    public override void Save()
    {
        // An empty world name skips the save, and no file is written.
        if (m_World != string.Empty)
        {
            string json = BuilSaveJson();

            int time = EpochTime.GetTime();

            System.IO.File.WriteAllText("Assets/Resources/Save/" + m_World + "/" + m_Path + "/" + time + "_" + m_World + "_DefaultLevelData.txt", json);
            
        }
    }
}
