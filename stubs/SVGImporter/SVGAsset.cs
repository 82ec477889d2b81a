// Stand-in for SVG Importer's SVGAsset (SVGImporter): an imported vector graphic that renderers point at; the graphic itself is not kept.
using UnityEngine;

namespace SVGImporter
{
  public class SVGAsset : ScriptableObject
  {
  }
}
