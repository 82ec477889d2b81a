// Stand-in for Poly2Tri's P2T (Poly2Tri): fills Polygon.Triangles by ear clipping the outline (any winding; triangles
// come out counter-clockwise; repeated points and points on a straight edge are dropped).
using System;
using System.Collections.Generic;

namespace Poly2Tri
{
  public static class P2T
  {
    private const double Epsilon = 1e-12;

    public static void Triangulate(Polygon polygon)
    {
      polygon.Triangles.Clear();

      List<PolygonPoint> ring = new List<PolygonPoint>();
      foreach (PolygonPoint p in polygon.Points)
      {
        if (ring.Count == 0 || !Same(ring[ring.Count - 1], p))
        {
          ring.Add(p);
        }
      }
      while (ring.Count > 1 && Same(ring[0], ring[ring.Count - 1]))
      {
        ring.RemoveAt(ring.Count - 1);
      }
      if (ring.Count < 3)
      {
        return;
      }

      double area = 0;
      for (int i = 0; i < ring.Count; i++)
      {
        PolygonPoint a = ring[i];
        PolygonPoint b = ring[(i + 1) % ring.Count];
        area += a.X * b.Y - b.X * a.Y;
      }
      if (area < 0)
      {
        ring.Reverse();
      }

      while (ring.Count > 3)
      {
        int ear = FindEar(ring);
        if (ear < 0)
        {
          // No clean ear: drop a point that lies on a straight line, or else give up on what is left
          // (the outline crosses itself).
          int flat = FindFlat(ring);
          if (flat < 0)
          {
            return;
          }
          ring.RemoveAt(flat);
          continue;
        }
        int n = ring.Count;
        polygon.Triangles.Add(new DelaunayTriangle(ring[(ear + n - 1) % n], ring[ear], ring[(ear + 1) % n]));
        ring.RemoveAt(ear);
      }
      if (Cross(ring[0], ring[1], ring[2]) > Epsilon)
      {
        polygon.Triangles.Add(new DelaunayTriangle(ring[0], ring[1], ring[2]));
      }
    }

    private static int FindEar(List<PolygonPoint> ring)
    {
      int n = ring.Count;
      for (int i = 0; i < n; i++)
      {
        PolygonPoint a = ring[(i + n - 1) % n];
        PolygonPoint b = ring[i];
        PolygonPoint c = ring[(i + 1) % n];
        if (Cross(a, b, c) <= Epsilon)
        {
          continue;
        }
        bool empty = true;
        for (int j = 0; j < n && empty; j++)
        {
          PolygonPoint p = ring[j];
          if (p == a || p == b || p == c || Same(p, a) || Same(p, b) || Same(p, c))
          {
            continue;
          }
          empty = !InTriangle(p, a, b, c);
        }
        if (empty)
        {
          return i;
        }
      }
      return -1;
    }

    private static int FindFlat(List<PolygonPoint> ring)
    {
      int n = ring.Count;
      for (int i = 0; i < n; i++)
      {
        if (Math.Abs(Cross(ring[(i + n - 1) % n], ring[i], ring[(i + 1) % n])) <= Epsilon)
        {
          return i;
        }
      }
      return -1;
    }

    // Twice the signed area of a, b, c: positive when they turn counter-clockwise.
    private static double Cross(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
    {
      return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
    }

    // Inside or on the edge of the counter-clockwise triangle a, b, c.
    private static bool InTriangle(TriangulationPoint p, TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
    {
      return Cross(a, b, p) >= -Epsilon && Cross(b, c, p) >= -Epsilon && Cross(c, a, p) >= -Epsilon;
    }

    private static bool Same(TriangulationPoint a, TriangulationPoint b)
    {
      return a.X == b.X && a.Y == b.Y;
    }
  }
}
