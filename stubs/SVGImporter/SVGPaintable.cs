// Stand-in for SVG Importer's SVGPaintable (SVGImporter.Rendering): the paint of an element; the renderer is not rebuilt, so nothing is kept.
namespace SVGImporter.Rendering
{
  public class SVGPaintable
  {
  }
}
