// Stand-in for SVG Importer's ISVGRenderer (SVGImporter): what a vector graphic renderer offers to the modifiers on its object.
namespace SVGImporter
{
  public interface ISVGRenderer
  {
    SVGAsset vectorGraphics { get; set; }
    void AddModifier(SVGModifier modifier);
    void RemoveModifier(SVGModifier modifier);
  }
}
