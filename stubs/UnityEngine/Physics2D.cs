// Stand-in for Unity's Physics2D (UnityEngine): ray and point queries as plain geometry against the enabled colliders
// of active objects in the world (layer mask applied). There is no body simulation: Simulate only finds which trigger
// colliders touch other colliders (one of the two on a Rigidbody2D) and sends OnTriggerEnter2D / OnTriggerExit2D.
using System.Collections.Generic;

namespace UnityEngine
{
  public static class Physics2D
  {
    public const int IgnoreRaycastLayer = 1 << 2;
    public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
    public const int AllLayers = ~0;

    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
      List<RaycastHit2D> hits = RaycastList(origin, direction, distance, layerMask);
      return hits.Count > 0 ? hits[0] : new RaycastHit2D();
    }

    public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
      return RaycastList(origin, direction, distance, layerMask).ToArray();
    }

    public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
    {
      List<RaycastHit2D> hits = RayIntersectionList(ray, distance, layerMask);
      return hits.Count > 0 ? hits[0] : new RaycastHit2D();
    }

    public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance, int layerMask)
    {
      return RayIntersectionList(ray, distance, layerMask).ToArray();
    }

    public static RaycastHit2D[] GetRayIntersectionAll(Ray ray)
    {
      return GetRayIntersectionAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
    }

    private static List<KeyValuePair<Collider2D, Collider2D>> s_Touching = new List<KeyValuePair<Collider2D, Collider2D>>();

    public static bool Simulate(float step)
    {
      if (step <= 0f)
      {
        return false;
      }
      UpdateTriggers();
      return true;
    }

    // Pairs that touch now and did not before get OnTriggerEnter2D on both objects; pairs that no longer touch
    // (or whose collider went away) get OnTriggerExit2D.
    private static void UpdateTriggers()
    {
      List<Collider2D> live = Live(AllLayers);
      List<KeyValuePair<Collider2D, Collider2D>> now = new List<KeyValuePair<Collider2D, Collider2D>>();
      for (int i = 0; i < live.Count; i++)
      {
        for (int j = i + 1; j < live.Count; j++)
        {
          Collider2D a = live[i];
          Collider2D b = live[j];
          // Two non-trigger colliders are skipped, so they never push each other and get no
          // OnCollisionEnter2D, unlike Unity.
          if ((!a.m_IsTrigger && !b.m_IsTrigger) || (a.attachedRigidbody == null && b.attachedRigidbody == null))
          {
            continue;
          }
          if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody)
          {
            continue;
          }
          if (Touch(a, b))
          {
            now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
          }
        }
      }
      List<KeyValuePair<Collider2D, Collider2D>> before = s_Touching;
      s_Touching = now;
      foreach (KeyValuePair<Collider2D, Collider2D> pair in before)
      {
        if (!now.Contains(pair))
        {
          Send(pair.Key, pair.Value, "OnTriggerExit2D");
        }
      }
      foreach (KeyValuePair<Collider2D, Collider2D> pair in now)
      {
        if (!before.Contains(pair))
        {
          Send(pair.Key, pair.Value, "OnTriggerEnter2D");
        }
      }
    }

    /// <summary>
    /// A destroyed collider compares null here, so neither side of its pair gets OnTriggerExit2D.
    /// Unity, with Physics2D.callbacksOnDisable on by default, still sends it to the collider that
    /// remains.
    /// </summary>
    private static void Send(Collider2D a, Collider2D b, string message)
    {
      if (a != null && b != null)
      {
        a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
      }
      if (a != null && b != null)
      {
        b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
      }
    }

    // Two shapes touch when their boxes meet and an outline point of one lies in the other or two edges cross.
    private static bool Touch(Collider2D a, Collider2D b)
    {
      Bounds ba = a.bounds;
      Bounds bb = b.bounds;
      if (ba.min.x > bb.max.x || bb.min.x > ba.max.x || ba.min.y > bb.max.y || bb.min.y > ba.max.y)
      {
        return false;
      }
      foreach (Vector2 p in a.WorldOutline())
      {
        if (b.OverlapPoint(p))
        {
          return true;
        }
      }
      foreach (Vector2 p in b.WorldOutline())
      {
        if (a.OverlapPoint(p))
        {
          return true;
        }
      }
      foreach (Vector2[] path in a.LocalPaths())
      {
        for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
        {
          float fraction;
          if (b.IntersectSegment(a.ToWorld(path[j]), a.ToWorld(path[i]), out fraction))
          {
            return true;
          }
        }
      }
      return false;
    }

    // Colliders that a query may hit: enabled, on an active object in the world, in the mask.
    private static List<Collider2D> Live(int layerMask)
    {
      List<Collider2D> result = new List<Collider2D>();
      for (int i = Collider2D.s_All.Count - 1; i >= 0; i--)
      {
        Collider2D c = Collider2D.s_All[i];
        if (c == null)
        {
          Collider2D.s_All.RemoveAt(i);
          continue;
        }
        GameObject go = c.gameObject;
        if (go == null || !go.m_InWorld || !go.activeInHierarchy || !c.enabled)
        {
          continue;
        }
        if ((layerMask & (1 << go.layer)) == 0)
        {
          continue;
        }
        result.Add(c);
      }
      result.Reverse();
      return result;
    }

    private static List<RaycastHit2D> RaycastList(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
      List<RaycastHit2D> hits = new List<RaycastHit2D>();
      Vector2 dir = direction.normalized;
      // An infinite distance becomes 100000 units here, so a collider farther along the ray is
      // missed, although Unity would hit it.
      float length = float.IsInfinity(distance) ? 100000f : distance;
      Vector2 end = origin + dir * length;
      foreach (Collider2D c in Live(layerMask))
      {
        float fraction;
        if (c.IntersectSegment(origin, end, out fraction))
        {
          RaycastHit2D hit = new RaycastHit2D();
          hit.m_Collider = c;
          hit.m_Distance = fraction * length;
          hit.m_Point = origin + dir * hit.m_Distance;
          hits.Add(hit);
        }
      }
      hits.Sort((x, y) => x.m_Distance.CompareTo(y.m_Distance));
      return hits;
    }

    // A 3D ray against the 2D colliders: each collider is met where the ray crosses the plane of its object's depth.
    private static List<RaycastHit2D> RayIntersectionList(Ray ray, float distance, int layerMask)
    {
      List<RaycastHit2D> hits = new List<RaycastHit2D>();
      Vector3 dir = ray.direction;
      foreach (Collider2D c in Live(layerMask))
      {
        float z = c.transform.position.z;
        float t;
        if (Mathf.Abs(dir.z) < 1e-12f)
        {
          if (Mathf.Abs(ray.origin.z - z) > 1e-6f)
          {
            continue;
          }
          t = 0f;
        }
        else
        {
          t = (z - ray.origin.z) / dir.z;
        }
        if (t < 0f || t > distance)
        {
          continue;
        }
        Vector3 p = ray.origin + dir * t;
        if (c.OverlapPoint(new Vector2(p.x, p.y)))
        {
          RaycastHit2D hit = new RaycastHit2D();
          hit.m_Collider = c;
          hit.m_Point = new Vector2(p.x, p.y);
          hit.m_Distance = t;
          hits.Add(hit);
        }
      }
      hits.Sort((x, y) => x.m_Distance.CompareTo(y.m_Distance));
      return hits;
    }
  }
}
