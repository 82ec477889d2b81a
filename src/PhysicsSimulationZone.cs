using UnityEngine;

/// <summary>
/// A circle of the world in which the broadphase simulates the bodies of one type: the bodies that
/// tracking bodies meet must lie in a zone of their type.
/// </summary>
public class PhysicsSimulationZone
{
    protected Vector2 m_Position;
    protected float m_Radius;
    protected PhysicsBodyType m_Type;

    public PhysicsSimulationZone(Vector2 position, float radius, PhysicsBodyType type)
    {
        m_Position = position;
        m_Radius = radius;
        m_Type = type;
    }

    public void SetPosition(Vector2 position)
    {
        m_Position = position;
    }

    public Vector2 GetPosition()
    {
        return m_Position;
    }

    public float GetRadius()
    {
        return m_Radius;
    }

    public PhysicsBodyType GetBodyType()
    {
        return m_Type;
    }

    public bool Contains(PhysicsBody b)
    {
        Rect r = b.GetBoundingRect();
        float x = Mathf.Clamp(m_Position.x, r.xMin, r.xMax);
        float y = Mathf.Clamp(m_Position.y, r.yMin, r.yMax);
        return Vector2.Distance(m_Position, new Vector2(x, y)) <= m_Radius;
    }
}
