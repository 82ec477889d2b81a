/*
 * Visibility states, with Visible at 0 so it is the default.
 */
namespace SVGImporter.Rendering
{
	public enum SVGVisibility
	{
		Visible,
		Hidden,
		Collapse
	}
}
