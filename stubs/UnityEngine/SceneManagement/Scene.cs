// Stand-in for Unity's Scene (UnityEngine.SceneManagement): an open scene by name, with its root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
  public struct Scene
  {
    private readonly string m_Name;

    internal Scene(string name)
    {
      m_Name = name;
    }

    public string name
    {
      get { return m_Name; }
    }

    public GameObject[] GetRootGameObjects()
    {
      List<GameObject> roots = new List<GameObject>();
      foreach (GameObject go in EngineLoop.s_GameObjects)
      {
        if (!go.m_Destroyed && go.transform.parent == null && go.m_Scene == m_Name)
        {
          roots.Add(go);
        }
      }
      return roots.ToArray();
    }
  }
}
