/*
 * Tessellator output kinds and the winding rules that decide which regions count as inside. It
 * also defines an input vertex pairing a position with user data.
 */
namespace SVGImporter.LibTessDotNet
{
	public enum ElementType
	{
		Polygons = 0,
		ConnectedPolygons,
		BoundaryContours,
	}

	public enum WindingRule
	{
		EvenOdd = 0,
		NonZero,
		Positive,
		Negative,
		AbsGeqTwo,
	}

	public struct ContourVertex
	{
		public Vec3 Position;
		public object Data;
	}
}
