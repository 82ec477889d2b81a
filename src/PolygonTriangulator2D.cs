using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon (points in order, either winding, X and Y used) into triangles by ear
/// clipping. Triangulate returns three point indices per triangle.
/// </summary>
public class PolygonTriangulator2D
{
    protected Vector3[] m_Points;

    public PolygonTriangulator2D(Vector3[] points)
    {
        m_Points = points;
    }

    public List<int> Triangulate()
    {
        List<int> result = new List<int>();
        int n = m_Points.Length;
        if (n < 3)
        {
            return result;
        }

        // Work on the polygon counter-clockwise so that an ear is a left turn.
        List<int> indices = new List<int>(n);
        if (Area() > 0)
        {
            for (int i = 0; i < n; i++)
            {
                indices.Add(i);
            }
        }
        else
        {
            for (int i = n - 1; i >= 0; i--)
            {
                indices.Add(i);
            }
        }

        int guard = 2 * indices.Count;
        int v = indices.Count - 1;
        while (indices.Count > 2)
        {
            // No ear found in a whole round: the polygon is not simple, stop.
            if (guard-- <= 0)
            {
                break;
            }

            int u = v;
            if (u >= indices.Count)
            {
                u = 0;
            }
            v = u + 1;
            if (v >= indices.Count)
            {
                v = 0;
            }
            int w = v + 1;
            if (w >= indices.Count)
            {
                w = 0;
            }

            if (IsEar(indices, u, v, w))
            {
                result.Add(indices[u]);
                result.Add(indices[v]);
                result.Add(indices[w]);
                indices.RemoveAt(v);
                guard = 2 * indices.Count;
            }
        }

        return result;
    }

    protected float Area()
    {
        float area = 0;
        for (int p = m_Points.Length - 1, q = 0; q < m_Points.Length; p = q++)
        {
            area += m_Points[p].x * m_Points[q].y - m_Points[q].x * m_Points[p].y;
        }
        return area * 0.5f;
    }

    protected bool IsEar(List<int> indices, int u, int v, int w)
    {
        Vector2 a = m_Points[indices[u]];
        Vector2 b = m_Points[indices[v]];
        Vector2 c = m_Points[indices[w]];

        // Must turn left (counter-clockwise) and not be degenerate.
        if ((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x) <= Mathf.Epsilon)
        {
            return false;
        }

        for (int p = 0; p < indices.Count; p++)
        {
            if (p == u || p == v || p == w)
            {
                continue;
            }
            Vector2 point = m_Points[indices[p]];
            if (point == a || point == b || point == c)
            {
                continue;
            }
            if (Geometry.PointInTriangle(point, a, b, c))
            {
                return false;
            }
        }
        return true;
    }
}
