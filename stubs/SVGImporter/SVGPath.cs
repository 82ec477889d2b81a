// Stand-in for SVG Importer's SVGPath (SVGImporter): one outline of a shape as a list of points.
using UnityEngine;

namespace SVGImporter
{
  public struct SVGPath
  {
    public Vector2[] points;
  }
}
