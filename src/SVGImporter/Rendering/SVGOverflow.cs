/*
 * SVG overflow values in lowercase, with visible at 0 as the default.
 */
namespace SVGImporter.Rendering
{
	public enum SVGOverflow
	{
		visible,
		hidden,
		scroll,
		auto
	}
}
