/*
 * Declares an interface that exposes a shape as SVGPath arrays. It also holds the kinds of
 * geometry a shape yields and mesh compression levels from Off to High.
 */
namespace SVGImporter
{
	public interface ISVGShape
	{
		SVGPath[] shape { get; }
	}

	public enum SVGShapeType
	{
		NONE,           //no format
		FILL,			//Acts as a shape is being filled (Does NOT also imply being outlined)
		STROKE,			//Acts as a shape being outlined, (Does not also imply being filled)
		ANTIALIASING	//Special flag that is only given to the antialising areas
	}

	public enum SVGMeshCompression
	{
		Off,
		Low,
		Medium,
		High
	}
}
