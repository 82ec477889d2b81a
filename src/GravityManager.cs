using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds where a released object lands: a ray cast down from the object's bottom meets the first ground
/// collider (in the object's collision mask) below it; the object is placed on it, under the ground's
/// transform (or the transform its GravityParentRedirect names). An object below every ground goes up to
/// the nearest ground above it. Also moves the older gravity objects down to the ground.
/// </summary>
public class GravityManager : AdvancedMonoBehaviour
{
    public static GravityManager Instance;

    /// <summary>
    /// Collision mask of the older gravity objects, the same as a dynamic object's default.
    /// </summary>
    public const int DefaultMask = -2147450880;

    public struct GravityFinalPosition
    {
        /// <summary>Where the object's transform ends.</summary>
        public Vector3 Position;
        /// <summary>Where the ray met the ground.</summary>
        public Vector3 ColliderPosition;
        /// <summary>The transform the object is placed under.</summary>
        public Transform Parent;
        /// <summary>The ground met, or null when there is none.</summary>
        public Collider2D Collider;
    }

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    // -----------------------------------------------------------------------------------------------------------------
    #region placement models

    public GravityFinalPosition GetGravityFallPosition(PlacementModelBase model, int mask)
    {
        return GetFallPosition(model.GetTransform(), mask, Vector3.zero);
    }

    /// <summary>
    /// For objects that hover where they are released: the ground below gives the parent and the depth,
    /// the object keeps its place (unless the ground's redirect forbids hovering).
    /// </summary>
    public GravityFinalPosition GetLeviathationPosition(PlacementModelBase model, int mask)
    {
        Transform t = model.GetTransform();
        GravityFinalPosition f = GetFallPosition(t, mask, Vector3.zero);
        GravityParentRedirect redirect = f.Collider != null ? f.Collider.GetComponent<GravityParentRedirect>() : null;
        if (redirect == null || !redirect.NoLeveathate)
            f.Position = new Vector3(t.position.x, t.position.y, f.Position.z);
        return f;
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region ground

    protected static Vector3 GetBottomOffset(Transform t)
    {
        ObjectBottom bottom = t.GetComponent<ObjectBottom>();
        return bottom != null ? bottom.GetOffset() : Vector3.zero;
    }

    protected static bool IsOwn(Transform t, RaycastHit2D hit)
    {
        return hit.collider.transform == t || hit.collider.transform.IsChildOf(t);
    }

    /// <summary>
    /// The rays cast down from the object's bottom (moved by offset), nearest first, without the object's own colliders.
    /// </summary>
    protected static List<RaycastHit2D> GetGroundRays(Transform t, int mask, Vector3 offset)
    {
        Vector2 origin = t.position + GetBottomOffset(t) + offset;
        List<RaycastHit2D> result = new List<RaycastHit2D>();
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(origin, -Vector2.up, float.PositiveInfinity, mask))
        {
            if (!IsOwn(t, hit))
                result.Add(hit);
        }
        return result;
    }

    /// <summary>
    /// The ground below the object; below every ground, the nearest ground above it.
    /// </summary>
    protected static RaycastHit2D FindGround(Transform t, int mask, Vector3 offset)
    {
        List<RaycastHit2D> hits = GetGroundRays(t, mask, offset);
        if (hits.Count > 0)
            return hits[0];

        Vector2 origin = t.position + GetBottomOffset(t) + offset;
        RaycastHit2D best = new RaycastHit2D();
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(origin + Vector2.up * 1000f, -Vector2.up, 1000f, mask))
        {
            if (IsOwn(t, hit))
                continue;
            if (best.collider == null || hit.point.y < best.point.y)
                best = hit;
        }
        return best;
    }

    protected static GravityFinalPosition GetFallPosition(Transform t, int mask, Vector3 offset)
    {
        return GetFallPosition(t, FindGround(t, mask, offset));
    }

    protected static GravityFinalPosition GetFallPosition(Transform t, RaycastHit2D hit)
    {
        GravityFinalPosition f = new GravityFinalPosition();
        f.Collider = hit.collider;
        if (hit.collider == null)
        {
            f.Position = t.position;
            f.ColliderPosition = t.position;
            f.Parent = t.parent;
            return f;
        }

        Transform ground = hit.collider.transform;
        f.ColliderPosition = new Vector3(hit.point.x, hit.point.y, ground.position.z);

        GravityParentRedirect redirect = hit.collider.GetComponent<GravityParentRedirect>();
        f.Parent = redirect != null && redirect.m_RedirectTransform != null ? redirect.m_RedirectTransform : ground;

        float y = hit.point.y;
        RandomGroundPosition random = hit.collider.GetComponent<RandomGroundPosition>();
        if (random != null)
            y = random.GetRandomHeight(hit.point.y);

        float distance = 0f;
        PositionBase position = t.GetComponent<PositionBase>();
        if (position != null)
            distance = position.GetDistance();

        Vector3 bottom = GetBottomOffset(t);
        f.Position = new Vector3(hit.point.x - bottom.x, y - bottom.y, ground.position.z - distance);
        return f;
    }

    #endregion

    // -----------------------------------------------------------------------------------------------------------------
    #region gravity objects

    public static void ApplyGravity(GravityObject o, bool withsound, Vector3 offset = default(Vector3))
    {
        Fall(o, FindGround(o.transform, DefaultMask, offset), withsound);
    }

    public static void ApplyGravity(GravityObject o, List<RaycastHit2D> rays, RaycastHit2D ray, bool withsound, Vector3 offset)
    {
        if (ray.collider == null)
            ApplyGravity(o, withsound, offset);
        else
            Fall(o, ray, withsound);
    }

    public static List<RaycastHit2D> GetRays(GravityObject o, Vector3 offset)
    {
        return GetGroundRays(o.transform, DefaultMask, offset);
    }

    /// <summary>
    /// The ray that went furthest before it met the ground.
    /// </summary>
    public static RaycastHit2D GetMaximumDistanceRay(List<RaycastHit2D> rays)
    {
        RaycastHit2D best = new RaycastHit2D();
        foreach (RaycastHit2D r in rays)
        {
            if (best.collider == null || r.distance > best.distance)
                best = r;
        }
        return best;
    }

    /// <summary>
    /// Switches the colliders of the elevators, so that rays can pass them.
    /// </summary>
    public static void EnableElevator(GravityObject o, bool enable)
    {
        foreach (Elevator e in Object.FindObjectsOfType<Elevator>())
        {
            foreach (Collider2D c in e.GetComponentsInChildren<Collider2D>(true))
                c.enabled = enable;
        }
    }

    protected static void Fall(GravityObject o, RaycastHit2D hit, bool withsound)
    {
        GravityFinalPosition f = GetFallPosition(o.transform, hit);
        if (f.Collider == null)
            return;
        o.SetFalling(true);
        Vector3 from = o.transform.position;
        Vector3 to = new Vector3(f.Position.x, f.Position.y, from.z);
        float time = Vector2.Distance(from, to) / 10f + 0.1f;
        TweenPosition.Begin(o.gameObject, time, from, to, () =>
        {
            o.SetFalling(false);
            if (withsound)
                o.DropSound();
            if (o.m_HitGroundDelegate != null)
                o.m_HitGroundDelegate();
        }, UITweener.Method.EaseIn);
    }

    #endregion
}
