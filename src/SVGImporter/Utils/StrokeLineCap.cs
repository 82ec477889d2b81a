namespace SVGImporter.Utils
{
	/**
	 * @see http://www.w3.org/TR/SVGTiny12/painting.html#StrokeLinecapProperty
	 */
	public enum StrokeLineCap
	{
		/**
		 * Indicates that the stroke for each sub-path does not extend beyond its two endpoints. A zero length sub-path
		 * will therefore not have any stroke.
		 */
		butt,

		/**
		 * Indicates that at the end of each sub-path, the shape representing the stroke will be extended by a half circle
		 * with a radius equal to the stroke width.
		 */
		round,

		/**
		 * Indicates that at the end of each sub-path, the shape representing the stroke will be extended by a rectangle
		 * with a width equal to the stroke width and a height equal to half the stroke width
		 */
		square
	};
}
