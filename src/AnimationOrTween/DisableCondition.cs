/*
 * Signed like Direction: -1 disables after reverse, +1 after forward, and 0 never disables.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Should the target be disabled when tween is complete?
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
