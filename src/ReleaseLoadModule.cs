/*
 * Loads a world's save from the registry key Save_<world>. An empty string returns JsonNotExist;
 * any other string goes to FullLoadModule's Load(string). Registry exceptions are not caught here.
 */
using UnityEngine;

public class ReleaseLoadModule : FullLoadModule
{
    protected string m_World;

    public ReleaseLoadModule(string w)
    {
        m_World = w;
    }

    public override LoadResult Load()
    {

        string json = RegistryManager.Instance.Registry().Load("Save_" + m_World);

        if (json == string.Empty)
        {
            return LoadResult.JsonNotExist;
        }

        return Load(json);
    }
}
