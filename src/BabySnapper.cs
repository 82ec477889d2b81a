/// <summary>
/// On release, runs the base handling, then switches the BabyAnimator to its Idle animation.
/// </summary>
public class BabySnapper : CharacterSnapper
{
	public override void OnReleased(SnapperHolder sh)
	{
		base.OnReleased(sh);
		// Requires a BabyAnimator on this same object, or this line throws.
		GetComponent<BabyAnimator>().SetMainAnimation("Idle");
	}
}
