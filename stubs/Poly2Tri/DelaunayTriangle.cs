// Stand-in for Poly2Tri's DelaunayTriangle (Poly2Tri): one triangle of the result, its three points kept counter-clockwise.
namespace Poly2Tri
{
  public class DelaunayTriangle
  {
    public readonly TriangulationPoint[] Points;

    public DelaunayTriangle(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
    {
      Points = new TriangulationPoint[] { a, b, c };
    }

    // The next point going clockwise from `point`: with the points kept counter-clockwise, the one before it.
    public TriangulationPoint PointCWFrom(TriangulationPoint point)
    {
      for (int i = 0; i < 3; i++)
      {
        if (Points[i] == point)
        {
          return Points[(i + 2) % 3];
        }
      }
      return null;
    }
  }
}
