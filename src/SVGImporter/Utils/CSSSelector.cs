/*
 * Kind of CSS selector: none, element name, id, or class.
 */
namespace SVGImporter.Utils
{
	public enum CSSSelector
	{
		None,
		Element,
		Id,
		Class
	}
}
