namespace SVGImporter.Utils
{
	/// <summary>
	/// @see http://www.w3.org/TR/SVGTiny12/painting.html#StrokeLinejoinProperty
	/// </summary>
	public enum StrokeLineJoin
	{
		/// <summary>
		/// Indicates that a sharp corner is to be used to join path segments.
		/// </summary>
		miter,

		/// <summary>
		/// Indicates that a sharp corner is to be used to join path segments, but that the corner should be clipped
		/// at a height halfway the stroke width.
		/// </summary>
		miterClip,

		/// <summary>
		/// Indicates that a round corner is to be used to join path segments.
		/// </summary>
		round,

		/// <summary>
		/// Indicates that a bevelled corner is to be used to join path segments. The bevelled corner is a straight line
		/// between the last point on the outgoing stroke and the first point on the incoming stroke.
		/// </summary>
		bevel
	};
}
