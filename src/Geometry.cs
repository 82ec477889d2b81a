/*
 * Static math helpers: a Hermite spline point from four control points, a point-in-triangle test
 * built on the signs of three cross products, and nearest-point queries on a segment that share
 * ClosestPointOnSegment and differ only in returning the squared or the plain distance.
 */
using System;
using UnityEngine;

public static class Geometry
{
    public struct PointSegmentDistanceResult
    {
        public float Distance;
        public Vector2 Position;
    }

    /// <summary>
    /// Hermite interpolation between points[index + 1] and points[index + 2]; points[index] and
    /// points[index + 3] give the tangents. mu runs from 0 to 1.
    /// </summary>
    [Obsolete]
    public static Vector3 Hermite3D(Vector3[] points, int index, float mu, float tension, float bias)
    {
        // index needs three more elements after it in points, or the array access throws.
        Vector3 y0 = points[index];
        Vector3 y1 = points[index + 1];
        Vector3 y2 = points[index + 2];
        Vector3 y3 = points[index + 3];

        float mu2 = mu * mu;
        float mu3 = mu2 * mu;

        // Each tangent blends the chord before and after its point; with bias 0 and tension 0 both
        // halves weigh 0.5, so m0 is (y2 - y0) / 2, and tension 1 makes both tangents zero.
        Vector3 m0 = (y1 - y0) * ((1 + bias) * (1 - tension) / 2f);
        m0 += (y2 - y1) * ((1 - bias) * (1 - tension) / 2f);
        Vector3 m1 = (y2 - y1) * ((1 + bias) * (1 - tension) / 2f);
        m1 += (y3 - y2) * ((1 - bias) * (1 - tension) / 2f);

        // Hermite basis: at mu 0 only a0 is 1, giving y1; at mu 1 only a3 is 1, giving y2.
        float a0 = 2 * mu3 - 3 * mu2 + 1;
        float a1 = mu3 - 2 * mu2 + mu;
        float a2 = mu3 - mu2;
        float a3 = -2 * mu3 + 3 * mu2;

        return a0 * y1 + a1 * m0 + a2 * m1 + a3 * y2;
    }

    public static bool PointInTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
    {
        float d1 = Sign(p, a, b);
        float d2 = Sign(p, b, c);
        float d3 = Sign(p, c, a);

        // Inside means no two signs disagree; a zero sign, for a point on an edge, breaks no
        // agreement, so the boundary counts as inside.
        bool hasNeg = (d1 < 0) || (d2 < 0) || (d3 < 0);
        bool hasPos = (d1 > 0) || (d2 > 0) || (d3 > 0);

        return !(hasNeg && hasPos);
    }

    /// <summary>
    /// Nearest point of segment a-b to p and the squared distance to it.
    /// </summary>
    public static PointSegmentDistanceResult PointDistanceToSegmentSqr(Vector2 a, Vector2 b, Vector2 p)
    {
        PointSegmentDistanceResult result;
        result.Position = ClosestPointOnSegment(a, b, p);
        result.Distance = (p - result.Position).sqrMagnitude;
        return result;
    }

    /// <summary>
    /// Nearest point of segment a-b to p and the distance to it.
    /// </summary>
    public static PointSegmentDistanceResult PointDistanceToSegment(Vector2 a, Vector2 b, Vector2 p)
    {
        PointSegmentDistanceResult result;
        result.Position = ClosestPointOnSegment(a, b, p);
        result.Distance = (p - result.Position).magnitude;
        return result;
    }

    private static Vector2 ClosestPointOnSegment(Vector2 a, Vector2 b, Vector2 p)
    {
        Vector2 ab = b - a;
        float lenSqr = ab.sqrMagnitude;
        // A zero-length segment has no direction, so a is returned instead of dividing by zero.
        if (lenSqr < Mathf.Epsilon)
        {
            return a;
        }

        // t is p projected onto ab as a fraction of its length, clamped to the segment: a (0,0), b
        // (2,0), p (3,1) give 6 / 4 = 1.5, clamped to 1, so b.
        float t = Mathf.Clamp01(Vector2.Dot(p - a, ab) / lenSqr);
        return a + ab * t;
    }

    private static float Sign(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // Cross product of p1 - p3 and p2 - p3; its sign tells which side of the line through p3
        // and p2 the point p1 lies on.
        return (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
    }
}
