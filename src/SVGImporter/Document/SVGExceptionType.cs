/*
 * SVG-specific errors: wrong type, invalid value, or a matrix that cannot be inverted.
 */
namespace SVGImporter.Document
{
	public enum SVGExceptionType
	{
		WrongType,
		InvalidValue,
		MatrixNotInvertable
	};
}
