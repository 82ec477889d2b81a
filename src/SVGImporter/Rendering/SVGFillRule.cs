/*
 * NonZero is at 0, so it is the default fill rule.
 */
namespace SVGImporter.Rendering
{
	public enum SVGFillRule
	{
		NonZero,
		EvenOdd
	}
}
