// Stand-in for Poly2Tri's Polygon (Poly2Tri): a simple polygon's outline and, once triangulated, its triangles.
using System.Collections.Generic;

namespace Poly2Tri
{
  public class Polygon
  {
    public readonly List<PolygonPoint> Points;
    public readonly List<DelaunayTriangle> Triangles = new List<DelaunayTriangle>();

    public Polygon(IList<PolygonPoint> points)
    {
      Points = new List<PolygonPoint>(points);
    }
  }
}
