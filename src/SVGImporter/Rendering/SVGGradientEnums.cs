/*
 * Spread and unit enums are backed by ushort, and SVGSpreadMethod starts with Unknown at 0.
 */
namespace SVGImporter.Rendering
{
	public enum SVGSpreadMethod : ushort
	{
		Unknown,
		Pad,
		Reflect,
		Repeat
	}

	public enum SVGGradientUnit : ushort
	{
		UserSpaceOnUse,
		ObjectBoundingBox
	}
}
