using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the physics bodies under a point and the bodies that overlap a body, and keeps the simulation
/// zones: each frame the bodies that track collisions meet the bodies of the tracked type lying in a zone of
/// that type, and both sides are told when an overlap begins or ends.
/// </summary>
public class PhysicsBroadphase : AdvancedMonoBehaviour
{
    public static PhysicsBroadphase Instance;

    protected static List<PhysicsBody> s_Bodies = new List<PhysicsBody>();
    protected List<PhysicsSimulationZone> m_Zones = new List<PhysicsSimulationZone>();

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public static void Register(PhysicsBody b)
    {
        if (!s_Bodies.Contains(b))
            s_Bodies.Add(b);
    }

    public static void Unregister(PhysicsBody b)
    {
        s_Bodies.Remove(b);
    }

    public PhysicsSimulationZone AddSimulationZone(PhysicsSimulationZone zone)
    {
        if (zone != null && !m_Zones.Contains(zone))
            m_Zones.Add(zone);
        return zone;
    }

    public void RemoveSimulationZone(PhysicsSimulationZone zone)
    {
        m_Zones.Remove(zone);
    }

    /// <summary>
    /// The enabled bodies of the type that hold the point.
    /// </summary>
    public List<PhysicsBody> Ray(Vector2 position, PhysicsBodyType type)
    {
        List<PhysicsBody> result = new List<PhysicsBody>();
        foreach (PhysicsBody b in LiveBodies())
        {
            if (b.GetBodyType() == type && b.IsEnabled() && b.Collides(position))
                result.Add(b);
        }
        return result;
    }

    /// <summary>
    /// The enabled bodies of the type, other than the body itself, that overlap the body.
    /// </summary>
    public List<PhysicsBody> GetCollisionsList(PhysicsBody body, PhysicsBodyType type)
    {
        List<PhysicsBody> result = new List<PhysicsBody>();
        if (body == null)
            return result;
        foreach (PhysicsBody b in LiveBodies())
        {
            if (b != body && b.GetBodyType() == type && b.IsEnabled() && body.Collides(b))
                result.Add(b);
        }
        return result;
    }

    public List<PhysicsBody> GetCollisions(PhysicsBody body, PhysicsBodyType type)
    {
        return GetCollisionsList(body, type);
    }

    protected List<PhysicsBody> LiveBodies()
    {
        s_Bodies.RemoveAll(b => b == null);
        return new List<PhysicsBody>(s_Bodies);
    }

    protected bool InZone(PhysicsBody b)
    {
        foreach (PhysicsSimulationZone z in m_Zones)
        {
            if (z.GetBodyType() == b.GetBodyType() && z.Contains(b))
                return true;
        }
        return false;
    }

    protected void LateUpdate()
    {
        List<PhysicsBody> bodies = LiveBodies();
        foreach (PhysicsBody tracker in bodies)
        {
            if (tracker == null || !tracker.IsTrackingCollisions())
                continue;
            List<PhysicsBody> collisions = new List<PhysicsBody>();
            if (tracker.IsEnabled())
            {
                foreach (PhysicsBody b in bodies)
                {
                    if (b != null && b != tracker && b.GetBodyType() == tracker.GetTrackingType() && b.IsEnabled()
                        && InZone(b) && tracker.Collides(b))
                        collisions.Add(b);
                }
            }
            tracker.UpdateTrackedCollisions(collisions);
        }
    }
}
