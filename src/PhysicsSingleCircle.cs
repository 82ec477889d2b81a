/*
 * Reports one world point, the transform's position, in a reused array, and a radius scaled by
 * ScaleOf(transform); GetArea builds πr² from that radius.
 */
using UnityEngine;

/// <summary>
/// Physics body in the shape of a circle around its transform.
/// </summary>
public class PhysicsSingleCircle : PhysicsBody
{
    [SerializeField]
    protected float m_Radius = 0.5f;

    protected Vector2[] m_Points = new Vector2[1];

    public float GetRadius()
    {
        return m_Radius;
    }

    public void SetRadius(float radius)
    {
        m_Radius = radius;
    }

    public override Vector2[] GetWorldPoints()
    {
        m_Points[0] = transform.position;
        return m_Points;
    }

    public override float GetWorldRadius()
    {
        return m_Radius * ScaleOf(transform);
    }

    public override float GetArea()
    {
        float r = GetWorldRadius();
        // If ScaleOf gives 2, a radius of 0.5 makes r = 1 and the area π, about 3.14.
        return Mathf.PI * r * r;
    }
}
