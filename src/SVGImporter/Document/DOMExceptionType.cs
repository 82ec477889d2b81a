/*
 * Error kinds an SVG document operation can report, named after DOM exceptions, valued from
 * IndexSizeErr at 0 to InvalidAccessErr at 14.
 */
namespace SVGImporter.Document
{
	public enum DOMExceptionType
	{
		IndexSizeErr,
		DomstringSizeErr,
		HierarchyRequestErr,
		WrongDocumentErr,
		InvalidCharacterErr,
		NoDataAllowedErr,
		NoModificationAllowedErr,
		NotFoundErr,
		NotSupportedErr,
		InuseAttributeErr,
		InvalidStateErr,
		SyntaxErr,
		InvalidModificationErr,
		NamespaceErr,
		InvalidAccessErr
	}
}
