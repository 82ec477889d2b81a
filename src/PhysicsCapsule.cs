using UnityEngine;

/// <summary>
/// Physics body in the shape of a capsule: the segment between two transforms, swept by a radius.
/// Where an end is not set, the body's own transform stands for it.
/// </summary>
public class PhysicsCapsule : PhysicsBody
{
    [SerializeField]
    protected Transform m_A;
    [SerializeField]
    protected Transform m_B;
    [SerializeField]
    protected float m_Radius = 0.5f;

    protected Vector2[] m_Points = new Vector2[2];

    public Transform GetA()
    {
        return m_A;
    }

    public Transform GetB()
    {
        return m_B;
    }

    public float GetRadius()
    {
        return m_Radius;
    }

    public void SetRadius(float radius)
    {
        m_Radius = radius;
    }

    public void SetEnds(Transform a, Transform b)
    {
        m_A = a;
        m_B = b;
    }

    public override Vector2[] GetWorldPoints()
    {
        m_Points[0] = (m_A != null ? m_A : transform).position;
        m_Points[1] = (m_B != null ? m_B : transform).position;
        return m_Points;
    }

    public override float GetWorldRadius()
    {
        return m_Radius * ScaleOf(transform);
    }

    public override float GetArea()
    {
        Vector2[] p = GetWorldPoints();
        float r = GetWorldRadius();
        return Mathf.PI * r * r + 2f * r * Vector2.Distance(p[0], p[1]);
    }
}
