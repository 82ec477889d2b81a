// Stand-in for Unity's RaycastHit2D (UnityEngine): what a Physics2D query hit; false as a bool when nothing was hit.
namespace UnityEngine
{
  public struct RaycastHit2D
  {
    internal Collider2D m_Collider;
    internal Vector2 m_Point;
    internal float m_Distance;

    public Collider2D collider { get { return m_Collider; } }
    public Vector2 point { get { return m_Point; } set { m_Point = value; } }
    public float distance { get { return m_Distance; } set { m_Distance = value; } }
    public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }

    public static implicit operator bool(RaycastHit2D hit)
    {
      return hit.m_Collider != null;
    }
  }
}
