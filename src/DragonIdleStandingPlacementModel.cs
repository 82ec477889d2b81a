/// <summary>
/// The idle model used while flying: it takes the central decision's idle animation and turns a
/// plain Idle into Fly.
/// </summary>
public class DragonIdleStandingPlacementModel : CharacterIdleStandingPlacementModel
{
	public override void RefreshActionAnimation()
	{
		CharacterBase component = GetTransform().GetComponent<CharacterBase>();
		string animation = component.GetComponent<BehaviourDecisionBase>().Get<CentralBehaviourDecisionTypeBase>().GetAnimationForIdle();
		if (animation == "Idle")
		{
			animation = "Fly";
		}
		Run(delegate(CharacterAnimator a)
		{
			a.SetMainAnimation(animation);
		});
	}
}
