using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's own hit-test body: a shape in the plane (points swept by a radius) with a role
/// (PhysicsBodyType). The broadphase finds bodies under a point and bodies that overlap one another;
/// a body that tracks collisions tells the interactables of both sides when an overlap begins and ends.
/// </summary>
public class PhysicsBody : AdvancedMonoBehaviour
{
    [SerializeField]
    protected PhysicsBodyType m_Type = PhysicsBodyType.Click;

    protected bool m_OwnEnable = true;
    protected HashSet<string> m_Disablers = new HashSet<string>();

    protected bool m_Tracking;
    protected PhysicsBodyType m_TrackingType;
    protected List<PhysicsBody> m_TrackedCollisions = new List<PhysicsBody>();

    protected static readonly Vector2[] s_NoPoints = new Vector2[0];

    // -----------------------------------------------------------------------------------------------------------------
    #region unity

    protected virtual void OnEnable()
    {
        PhysicsBroadphase.Register(this);
    }

    protected virtual void OnDisable()
    {
        StopCollisionTracking();
        PhysicsBroadphase.Unregister(this);
    }

    public override void Start()
    {
        base.Start();
        Refresh();
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region interface

    public PhysicsBodyType GetBodyType()
    {
        return m_Type;
    }

    /// <summary>
    /// The object this body belongs to: the nearest game object, from this one up, that holds an interactable.
    /// </summary>
    public GameObject GetRoot()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            if (t.GetComponent<InteractableObject>() != null)
                return t.gameObject;
        }
        return gameObject;
    }

    /// <summary>
    /// Enables or disables the body on behalf of a key; the body is enabled only while no key disables it.
    /// </summary>
    public void EnableBy(bool val, string key)
    {
        if (val)
            m_Disablers.Remove(key);
        else
            m_Disablers.Add(key);
    }

    public void SetOwnEnable(bool enable)
    {
        m_OwnEnable = enable;
    }

    public bool IsEnabled()
    {
        return m_OwnEnable && m_Disablers.Count == 0 && isActiveAndEnabled;
    }

    /// <summary>
    /// Takes the body's place and shape again after its object was moved, reparented or switched.
    /// </summary>
    public virtual void Refresh()
    {
        PhysicsBroadphase.Unregister(this);
        if (isActiveAndEnabled)
            PhysicsBroadphase.Register(this);
    }

    public void StartCollisionTracking(PhysicsBodyType type)
    {
        if (m_Tracking)
            StopCollisionTracking();
        m_Tracking = true;
        m_TrackingType = type;
        m_TrackedCollisions.Clear();
    }

    public void StopCollisionTracking()
    {
        if (!m_Tracking)
            return;
        m_Tracking = false;
        List<PhysicsBody> left = new List<PhysicsBody>(m_TrackedCollisions);
        m_TrackedCollisions.Clear();
        foreach (PhysicsBody b in left)
            NotifyExit(b);
    }

    public bool IsTrackingCollisions()
    {
        return m_Tracking;
    }

    public PhysicsBodyType GetTrackingType()
    {
        return m_TrackingType;
    }

    /// <summary>
    /// Called by the broadphase with the bodies of the tracked type that overlap this body now.
    /// </summary>
    public void UpdateTrackedCollisions(List<PhysicsBody> collisions)
    {
        if (!m_Tracking)
            return;
        List<PhysicsBody> exited = new List<PhysicsBody>();
        foreach (PhysicsBody b in m_TrackedCollisions)
        {
            if (b == null || !collisions.Contains(b))
                exited.Add(b);
        }
        foreach (PhysicsBody b in exited)
        {
            m_TrackedCollisions.Remove(b);
            if (b != null)
                NotifyExit(b);
        }
        foreach (PhysicsBody b in collisions)
        {
            if (!m_Tracking)
                break;
            if (!m_TrackedCollisions.Contains(b))
            {
                m_TrackedCollisions.Add(b);
                NotifyEnter(b);
            }
        }
    }

    protected void NotifyEnter(PhysicsBody other)
    {
        foreach (InteractableObject o in other.GetRoot().GetComponents<InteractableObject>())
            o.ColliderEnters(this);
        foreach (InteractableObject o in GetRoot().GetComponents<InteractableObject>())
            o.ColliderEnters(other);
    }

    protected void NotifyExit(PhysicsBody other)
    {
        foreach (InteractableObject o in other.GetRoot().GetComponents<InteractableObject>())
            o.ColliderExits(this);
        foreach (InteractableObject o in GetRoot().GetComponents<InteractableObject>())
            o.ColliderExits(other);
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region shape

    /// <summary>
    /// The shape's points in world space: one point makes a circle, two a capsule, more a polygon.
    /// </summary>
    public virtual Vector2[] GetWorldPoints()
    {
        return s_NoPoints;
    }

    /// <summary>
    /// The radius, in world space, by which the points are swept.
    /// </summary>
    public virtual float GetWorldRadius()
    {
        return 0f;
    }

    public virtual float GetArea()
    {
        return 0f;
    }

    public bool Collides(Vector3 point)
    {
        return Collides((Vector2)point);
    }

    public bool Collides(Vector2 point)
    {
        Vector2[] points = GetWorldPoints();
        if (points.Length == 0)
            return false;
        float radius = GetWorldRadius();
        if (points.Length > 2 && PointInPolygon(points, point))
            return true;
        return DistanceToPoints(points, point) <= radius;
    }

    public bool Collides(PhysicsBody other)
    {
        Vector2[] a = GetWorldPoints();
        Vector2[] b = other.GetWorldPoints();
        if (a.Length == 0 || b.Length == 0)
            return false;
        if (a.Length > 2 && PointInPolygon(a, b[0]))
            return true;
        if (b.Length > 2 && PointInPolygon(b, a[0]))
            return true;
        return DistanceBetweenPoints(a, b) <= GetWorldRadius() + other.GetWorldRadius();
    }

    /// <summary>
    /// Center of the body's bounding box in world space.
    /// </summary>
    public Vector2 GetBoundingPosition()
    {
        Rect r = GetBoundingRect();
        return r.center;
    }

    public Rect GetBoundingRect()
    {
        Vector2[] points = GetWorldPoints();
        if (points.Length == 0)
            return new Rect(transform.position.x, transform.position.y, 0f, 0f);
        Vector2 min = points[0];
        Vector2 max = points[0];
        for (int i = 1; i < points.Length; i++)
        {
            min = Vector2.Min(min, points[i]);
            max = Vector2.Max(max, points[i]);
        }
        float radius = GetWorldRadius();
        return Rect.MinMaxRect(min.x - radius, min.y - radius, max.x + radius, max.y + radius);
    }

    /// <summary>
    /// A random point inside the body.
    /// </summary>
    public Vector2 GetRandomPoint()
    {
        Rect r = GetBoundingRect();
        for (int i = 0; i < 100; i++)
        {
            Vector2 p = new Vector2(Random.Range(r.xMin, r.xMax), Random.Range(r.yMin, r.yMax));
            if (Collides(p))
                return p;
        }
        return r.center;
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region geometry

    protected static float ScaleOf(Transform t)
    {
        Vector3 s = t.lossyScale;
        return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
    }

    protected static bool PointInPolygon(Vector2[] polygon, Vector2 p)
    {
        bool inside = false;
        for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
        {
            Vector2 a = polygon[i];
            Vector2 b = polygon[j];
            if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                inside = !inside;
        }
        return inside;
    }

    protected static float DistanceToSegment(Vector2 a, Vector2 b, Vector2 p)
    {
        Vector2 ab = b - a;
        float l = ab.sqrMagnitude;
        if (l < 1e-12f)
            return Vector2.Distance(a, p);
        float t = Mathf.Clamp01(Vector2.Dot(p - a, ab) / l);
        return Vector2.Distance(a + ab * t, p);
    }

    protected static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        float d1 = Cross(d - c, a - c);
        float d2 = Cross(d - c, b - c);
        float d3 = Cross(b - a, c - a);
        float d4 = Cross(b - a, d - a);
        return ((d1 > 0f && d2 < 0f) || (d1 < 0f && d2 > 0f)) && ((d3 > 0f && d4 < 0f) || (d3 < 0f && d4 > 0f));
    }

    protected static float Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }

    protected static float DistanceBetweenSegments(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        if (SegmentsCross(a, b, c, d))
            return 0f;
        return Mathf.Min(Mathf.Min(DistanceToSegment(c, d, a), DistanceToSegment(c, d, b)),
                         Mathf.Min(DistanceToSegment(a, b, c), DistanceToSegment(a, b, d)));
    }

    /// <summary>
    /// Distance from a point to the outline made by the points (a point, a segment or a closed polygon).
    /// </summary>
    protected static float DistanceToPoints(Vector2[] points, Vector2 p)
    {
        if (points.Length == 1)
            return Vector2.Distance(points[0], p);
        float best = float.MaxValue;
        int edges = points.Length == 2 ? 1 : points.Length;
        for (int i = 0; i < edges; i++)
            best = Mathf.Min(best, DistanceToSegment(points[i], points[(i + 1) % points.Length], p));
        return best;
    }

    protected static float DistanceBetweenPoints(Vector2[] a, Vector2[] b)
    {
        if (a.Length == 1)
            return DistanceToPoints(b, a[0]);
        if (b.Length == 1)
            return DistanceToPoints(a, b[0]);
        float best = float.MaxValue;
        int edgesA = a.Length == 2 ? 1 : a.Length;
        int edgesB = b.Length == 2 ? 1 : b.Length;
        for (int i = 0; i < edgesA; i++)
        {
            for (int j = 0; j < edgesB; j++)
            {
                best = Mathf.Min(best, DistanceBetweenSegments(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length]));
            }
        }
        return best;
    }

    #endregion
}
