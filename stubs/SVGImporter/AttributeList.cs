// Stand-in for SVG Importer's AttributeList (SVGImporter.Document): the attributes of an SVG element by name.
using System.Collections.Generic;

namespace SVGImporter.Document
{
  public class AttributeList : Dictionary<string, string>
  {
  }
}
