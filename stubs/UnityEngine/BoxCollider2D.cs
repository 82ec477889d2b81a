// Stand-in for Unity's BoxCollider2D (UnityEngine): a rectangle of the given size around the offset.
using System.Collections.Generic;

namespace UnityEngine
{
  public sealed class BoxCollider2D : Collider2D
  {
    public Vector2 m_Size = new Vector2(1f, 1f);

    public Vector2 size
    {
      get { return m_Size; }
      set { m_Size = value; }
    }

    internal override List<Vector2[]> LocalPaths()
    {
      float hx = m_Size.x * 0.5f;
      float hy = m_Size.y * 0.5f;
      return new List<Vector2[]>
      {
        new Vector2[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) }
      };
    }
  }
}
