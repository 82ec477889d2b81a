/*
 * Whether paths get closed: always, never, or chosen automatically.
 */
namespace SVGImporter.Utils
{
	public enum ClosePathRule
	{
		ALWAYS, NEVER, AUTO
	}
}
