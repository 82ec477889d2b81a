// Stand-in for SVG Importer's SVGMatrix (SVGImporter.Rendering): a 2D transform matrix (a b c d e f, as in SVG).
namespace SVGImporter.Rendering
{
  public struct SVGMatrix
  {
    public float a;
    public float b;
    public float c;
    public float d;
    public float e;
    public float f;
  }
}
