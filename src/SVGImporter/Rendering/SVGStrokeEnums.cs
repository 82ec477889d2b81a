/*
 * Stroke cap and join methods, each with Unknown at 0 as the default.
 */
namespace SVGImporter.Rendering
{
	public enum SVGStrokeLineCapMethod
	{
		Unknown,
		Butt,
		Round,
		Square
	}

	public enum SVGStrokeLineJoinMethod
	{
		Unknown,
		Miter,
		MiterClip,
		Round,
		Bevel
	}
}
