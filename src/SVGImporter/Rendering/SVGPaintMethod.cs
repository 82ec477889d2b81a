/*
 * How a shape is painted: a solid fill, one of three gradients, path drawing, or nothing.
 */
namespace SVGImporter.Rendering
{
	public enum SVGPaintMethod
	{
		SolidFill,
		LinearGradientFill,
		RadialGradientFill,
		ConicalGradientFill,
		PathDraw,
		NoDraw

	}
}
