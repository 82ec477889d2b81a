/*
 * Keeps Verlet points inside a 2D polygon collider. Start splits the polygon into triangles once.
 * Limit then returns a point unchanged if it lies in any triangle. Otherwise it moves the point to
 * the nearest edge, plus a capped distance past that edge.
 */
using UnityEngine;

public class PolygonLimitedVerletController : VerletController
{
    [SerializeField]
    protected PolygonCollider2D m_Polygon;

    [SerializeField]
    protected float m_Mul = 0.5f;

    [SerializeField]
    protected float m_Lim = 0.7f;

    protected int[] m_Triangles;

    /// <summary>
    /// The triangle indices are cached, so later changes to the collider's points are not picked
    /// up.
    /// </summary>
    public override void Start()
    {
        Vector2[] data = m_Polygon.points;
        Vector3[] p = new Vector3[data.Length];

        for (int idx = 0; idx < data.Length; ++idx)
        {
            p[idx] = data[idx];
        }

        PolygonTriangulator2D t2d = new PolygonTriangulator2D(p);
        m_Triangles = t2d.Triangulate().ToArray();
    }

    protected override Vector2 Limit(Vector3 p3, bool hard)
    {
        Vector3 inputP3 = p3;
        Vector3 offset = (Vector3)m_Polygon.offset;
        // The point is moved into the polygon's local space because the collider's points are
        // stored there.
        p3 = m_Polygon.transform.worldToLocalMatrix.MultiplyPoint3x4(p3) - offset;
        Vector2[] points = m_Polygon.points;

        for (int idx = 0; idx < m_Triangles.Length; idx += 3)
        {
            // Being inside any triangle means being inside the polygon, so the input point is
            // returned as it was.
            if (Geometry.PointInTriangle(p3, points[m_Triangles[idx]], points[m_Triangles[idx + 1]], points[m_Triangles[idx + 2]]))
            {
                return inputP3;
            }
        }

        Vector2 closest = p3;
        float dist = float.MaxValue;

        // The edge list wraps from the last point back to the first, so every edge is checked;
        // squared distances are enough to pick the nearest one.
        for (int idx = 0; idx < points.Length; ++idx)
        {
            Geometry.PointSegmentDistanceResult r = Geometry.PointDistanceToSegmentSqr(points[idx], points[(idx + 1) % points.Length], p3);

            if (dist > r.Distance)
            {
                dist = r.Distance;
                closest = r.Position;
            }
        }

        // The direction runs from the nearest edge point out toward the input point, so adding it
        // pushes the result outward.
        Vector2 dir = (Vector2)p3 - closest;
        float len = dir.magnitude;
        dir.Normalize();
        float mul = 0;

        // With m_Lim 0.7 and m_Mul 0.5, a point 0.3 outside ends 0.3 past the edge in hard mode.
        // In soft mode it ends 1.3^0.5 - 1 ≈ 0.14 past.
        if (hard)
        {
            mul = Mathf.Min(len, m_Lim);
        }
        else
        {
            len = 1 + Mathf.Min(len, m_Lim);
            mul = Mathf.Pow(len, m_Mul) - 1;
        }

        closest += dir * mul;

        return m_Polygon.transform.localToWorldMatrix.MultiplyPoint3x4((Vector3)closest + offset);
    }
}
