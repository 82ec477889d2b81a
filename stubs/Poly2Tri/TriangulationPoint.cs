// Stand-in for Poly2Tri's TriangulationPoint (Poly2Tri): a point of the plane, read as double or float.
namespace Poly2Tri
{
  public class TriangulationPoint
  {
    public double X;
    public double Y;

    public TriangulationPoint(double x, double y)
    {
      X = x;
      Y = y;
    }

    public float Xf
    {
      get { return (float)X; }
    }

    public float Yf
    {
      get { return (float)Y; }
    }
  }
}
