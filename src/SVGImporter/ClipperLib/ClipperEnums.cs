/*
 * Holds enumerations for the polygon clipper: boolean clip operations, subject versus clip roles,
 * fill rules, offset join and end styles, plus the internal edge side and sweep direction.
 */
namespace SVGImporter.ClipperLib
{
	internal enum EdgeSide { esLeft = 0, esRight = 1 }
	/// <summary>
	/// This internal Direction is separate from AnimationOrTween.Direction, because each lives in
	/// its own namespace.
	/// </summary>
	internal enum Direction { dRightToLeft = 0, dLeftToRight = 1 };
	/// <summary>
	/// Boolean operations applied between subject and clip polygons.
	/// </summary>
	public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
	public enum PolyType { ptSubject, ptClip };
	//By far the most widely used fill types are EvenOdd and NonZero.
	//See http://glprogramming.com/red/chapter11.html for a explanation
	//of the differences between EvenOdd and NonZero fill types.
	//If you want to know more about EvenOdd and NonZero polygon fill types,
	//see the OpenGL Red Book: http://www.glprogramming.com/red/chapter11.html
	public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };
	public enum JoinType { jtSquare, jtRound, jtMiter };
	/// <summary>
	/// Closed types treat a path as a loop, while the three Open types differ only in end capping.
	/// </summary>
	public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound };
}
