// Stand-in for Unity's PolygonCollider2D (UnityEngine): one or more closed paths; points is the first path.
using System.Collections.Generic;

namespace UnityEngine
{
  public sealed class PolygonCollider2D : Collider2D
  {
    public List<Vector2[]> m_Paths = new List<Vector2[]>
    {
      new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) }
    };

    public Vector2[] points
    {
      get { return m_Paths.Count > 0 ? (Vector2[])m_Paths[0].Clone() : new Vector2[0]; }
      set
      {
        if (m_Paths.Count == 0)
        {
          m_Paths.Add(null);
        }
        m_Paths[0] = (Vector2[])value.Clone();
      }
    }

    public int pathCount
    {
      get { return m_Paths.Count; }
    }

    public Vector2[] GetPath(int index)
    {
      return (Vector2[])m_Paths[index].Clone();
    }

    internal override List<Vector2[]> LocalPaths()
    {
      return m_Paths;
    }
  }
}
