/*
 * SVG element kinds the importer names, from basic shapes and groups to gradients, clip paths,
 * masks, images and styles.
 */
namespace SVGImporter.Document
{
	public enum SVGNodeName
	{
		Rect,
		Line,
		Circle,
		Ellipse,
		PolyLine,
		Polygon,
		Path,
		SVG,
		G,
		LinearGradient,
		RadialGradient,
		ConicalGradient,
		Defs,
		Title,
		Desc,
		Stop,
		Symbol,
		ClipPath,
		Mask,
		Image,
		Use,
		Style
	};
}
