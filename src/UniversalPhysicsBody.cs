using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Polygon body that takes its outline, on start, from the 2D collider of its game object (a box or a
/// polygon collider); without one it keeps the points it was given.
/// </summary>
public class UniversalPhysicsBody : PhysicsPolygon
{
    public override void Start()
    {
        PolygonCollider2D polygon = GetComponent<PolygonCollider2D>();
        BoxCollider2D box = GetComponent<BoxCollider2D>();
        if (polygon != null)
        {
            List<Vector2> points = new List<Vector2>();
            foreach (Vector2 p in polygon.points)
                points.Add(p + polygon.offset);
            m_Points = points.ToArray();
        }
        else if (box != null)
        {
            Vector2 h = box.size * 0.5f;
            Vector2 o = box.offset;
            m_Points = new Vector2[]
            {
                o + new Vector2(-h.x, -h.y), o + new Vector2(h.x, -h.y), o + new Vector2(h.x, h.y), o + new Vector2(-h.x, h.y)
            };
        }
        base.Start();
    }
}
