// Stand-in for SVG Importer's SVGLayer (SVGImporter): one layer of a vector graphic, made of shapes.
namespace SVGImporter
{
  public struct SVGLayer
  {
    public SVGShape[] shapes;
  }
}
