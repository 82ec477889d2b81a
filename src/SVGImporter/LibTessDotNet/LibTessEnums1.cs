/*
 * Contour winding choices for tessellation, plus a callback that builds data for vertices merged
 * at one position.
 */
namespace SVGImporter.LibTessDotNet
{
	public enum ContourOrientation
	{
		Original,
		Clockwise,
		CounterClockwise
	}

	public delegate object CombineCallback( Vec3 position, object[] data, float[] weights );
}
