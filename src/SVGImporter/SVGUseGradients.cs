/*
 * Gradient policy options Always, Auto and Never, valued 0 to 2.
 */
namespace SVGImporter
{
	public enum SVGUseGradients
	{
		Always,
		Auto,
		Never
	}
}
