// Stand-in for SVG Importer's SVGTransformList (SVGImporter.Rendering): the transforms applied to an element, in order.
using System.Collections.Generic;

namespace SVGImporter.Rendering
{
  public class SVGTransformList : List<SVGMatrix>
  {
  }
}
