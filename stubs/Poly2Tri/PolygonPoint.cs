// Stand-in for Poly2Tri's PolygonPoint (Poly2Tri): a corner of a polygon's outline.
namespace Poly2Tri
{
  public class PolygonPoint : TriangulationPoint
  {
    // The third value is a tag the caller may give the point (the game passes -1); the triangulation does not use it.
    public PolygonPoint(double x, double y, int tag) : base(x, y)
    {
    }
  }
}
