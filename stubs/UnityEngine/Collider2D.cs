// Stand-in for Unity's Collider2D (UnityEngine): a 2D shape on an object, tested in world space through its transform.
// Every collider is listed so that Physics2D can test against the enabled ones of active objects in the world.
using System.Collections.Generic;

namespace UnityEngine
{
  public abstract class Collider2D : Behaviour
  {
    internal static readonly List<Collider2D> s_All = new List<Collider2D>();

    public Vector2 m_Offset;
    public bool m_IsTrigger;

    protected Collider2D()
    {
      s_All.Add(this);
    }

    public Vector2 offset
    {
      get { return m_Offset; }
      set { m_Offset = value; }
    }

    internal Rigidbody2D attachedRigidbody
    {
      get { return GetComponentInParent<Rigidbody2D>(); }
    }

    // World-space box around the shape, flat in z at the object's depth.
    public Bounds bounds
    {
      get
      {
        Vector2[] points = WorldOutline();
        if (points.Length == 0)
        {
          return new Bounds(transform.position, Vector3.zero);
        }
        float z = transform.position.z;
        Bounds b = new Bounds(new Vector3(points[0].x, points[0].y, z), Vector3.zero);
        for (int i = 1; i < points.Length; i++)
        {
          b.Encapsulate(new Vector3(points[i].x, points[i].y, z));
        }
        return b;
      }
    }

    internal bool OverlapPoint(Vector2 point)
    {
      Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
      return ContainsLocal(new Vector2(local.x, local.y) - m_Offset);
    }

    // The shape's closed outlines in local space, before the offset.
    internal abstract List<Vector2[]> LocalPaths();

    private bool ContainsLocal(Vector2 p)
    {
      bool inside = false;
      foreach (Vector2[] path in LocalPaths())
      {
        for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
        {
          if ((path[i].y > p.y) != (path[j].y > p.y) &&
              p.x < (path[j].x - path[i].x) * (p.y - path[i].y) / (path[j].y - path[i].y) + path[i].x)
          {
            inside = !inside;
          }
        }
      }
      return inside;
    }

    internal Vector2 ToWorld(Vector2 local)
    {
      Vector3 w = transform.TransformPoint(new Vector3(local.x + m_Offset.x, local.y + m_Offset.y, 0f));
      return new Vector2(w.x, w.y);
    }

    internal Vector2[] WorldOutline()
    {
      List<Vector2> result = new List<Vector2>();
      foreach (Vector2[] path in LocalPaths())
      {
        foreach (Vector2 p in path)
        {
          result.Add(ToWorld(p));
        }
      }
      return result.ToArray();
    }

    // Where the segment from a to b (world space) first meets the shape, as the fraction along it. A segment
    // starting inside meets it at fraction 0.
    internal bool IntersectSegment(Vector2 a, Vector2 b, out float fraction)
    {
      fraction = float.MaxValue;
      if (OverlapPoint(a))
      {
        fraction = 0f;
        return true;
      }
      bool found = false;
      foreach (Vector2[] path in LocalPaths())
      {
        for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
        {
          Vector2 p = ToWorld(path[j]);
          Vector2 q = ToWorld(path[i]);
          float t;
          if (SegmentCross(a, b, p, q, out t) && t < fraction)
          {
            fraction = t;
            found = true;
          }
        }
      }
      return found;
    }

    private static bool SegmentCross(Vector2 a, Vector2 b, Vector2 p, Vector2 q, out float t)
    {
      t = 0f;
      Vector2 r = b - a;
      Vector2 s = q - p;
      float denom = r.x * s.y - r.y * s.x;
      if (Mathf.Abs(denom) < 1e-12f)
      {
        return false;
      }
      Vector2 ap = p - a;
      t = (ap.x * s.y - ap.y * s.x) / denom;
      float u = (ap.x * r.y - ap.y * r.x) / denom;
      return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
    }
  }
}
