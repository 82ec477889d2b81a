/*
 * Opaque is pinned at 0, so Transparent is 1, uGUI is 2, and default(SVGAssetFormat) is Opaque.
 */
namespace SVGImporter
{
	public enum SVGAssetFormat
	{
		/// <summary>
		/// Imports as Opaque with Antialias disabled.
		/// </summary>
		Opaque=0,
		/// <summary>
		/// Imports as Transparent with Antialias enabled.
		/// </summary>
		Transparent,
		/// <summary>
		/// Imports as a uGUI Transparent prefab with Antialias enabled.
		/// </summary>
		uGUI
	}
}
