/*
 * A point of the tessellator's input and output in three coordinates.
 */
namespace SVGImporter.LibTessDotNet
{
	public struct Vec3
	{
		public float X, Y, Z;
	}
}
