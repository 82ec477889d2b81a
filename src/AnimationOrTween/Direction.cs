/*
 * The values are signed, so Reverse is -1, Forward is +1, and Toggle sits at 0.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Animation's direction: all the way forward, all the way back, or currently set by the Tween.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
