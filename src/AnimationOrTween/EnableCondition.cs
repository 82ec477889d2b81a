/*
 * DoNothing is 0, so a field that was never set defaults to leaving the target alone.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Determines what the tween should do with the target game object.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
