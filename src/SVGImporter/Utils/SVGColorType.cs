/*
 * Color source, backed by ushort: unknown, explicit RGB, current color, or none.
 */
namespace SVGImporter.Utils
{
	public enum SVGColorType : ushort
	{
		Unknown,
		RGB,
		Current,
		None
	}
}
