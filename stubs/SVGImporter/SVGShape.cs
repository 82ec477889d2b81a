// Stand-in for SVG Importer's SVGShape (SVGImporter): the vertices of one filled shape of a layer.
using UnityEngine;

namespace SVGImporter
{
  public struct SVGShape
  {
    public Vector2[] vertices;

    public int vertexCount
    {
      get { return vertices == null ? 0 : vertices.Length; }
    }
  }
}
