/// <summary>
/// Snapper for characters: refuses a snap while any of five blocking behaviour decisions is on, and
/// on snap or release sets the animation and toggles SnappedDecisionType.
/// </summary>
public class CharacterSnapper : Snapper
{
	public override bool CanBeSnapped(SnapperHolder sh)
	{
		if (!base.CanBeSnapped(sh))
		{
			return false;
		}
		BehaviourDecisionBase behaviourDecisionBase = GetParentObject().GetComponent<BehaviourDecisionBase>();
		// A parent object without a decision base has nothing that can block the snap, so the snap
		// is accepted.
		if (behaviourDecisionBase == null)
		{
			return true;
		}
		// A decision type that the base does not contain counts as off. Any one of the five
		// decisions being on returns false.
		if (behaviourDecisionBase.Get<WalkingStiltsDecisionType>() != null && behaviourDecisionBase.Get<WalkingStiltsDecisionType>().IsOn())
		{
			return false;
		}
		if (behaviourDecisionBase.Get<JugglingBallsDecisionType>() != null && behaviourDecisionBase.Get<JugglingBallsDecisionType>().IsOn())
		{
			return false;
		}
		if (behaviourDecisionBase.Get<BothHandsDecisionType>() != null && behaviourDecisionBase.Get<BothHandsDecisionType>().IsOn())
		{
			return false;
		}
		if (behaviourDecisionBase.Get<FakirDecisionType>() != null && behaviourDecisionBase.Get<FakirDecisionType>().IsOn())
		{
			return false;
		}
		if (behaviourDecisionBase.Get<InstrumentDecisionType>() != null && behaviourDecisionBase.Get<InstrumentDecisionType>().IsOn())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// An animation holder supplies its own state name; any other holder falls back to "Idle".
	/// </summary>
	protected string GetAnimationName(SnapperHolder snapperHolder)
	{
		if (snapperHolder is SnapperHolderAnimation)
		{
			return ((SnapperHolderAnimation)snapperHolder).GetStateName();
		}
		return "Idle";
	}

	public override void OnSnappedSilent(SnapperHolder snapperHolder)
	{
		base.OnSnappedSilent(snapperHolder);
		this.Run(delegate(CharacterAnimator a)
		{
			a.SetMainAnimation(GetAnimationName(snapperHolder));
		});
		BehaviourDecisionBase behaviourDecisionBase = GetParentObject().GetComponent<BehaviourDecisionBase>();
		// The decision base must contain SnappedDecisionType. OnReleased clears the same flag.
		if (behaviourDecisionBase != null)
		{
			behaviourDecisionBase.Get<SnappedDecisionType>().SetOn(true);
		}
	}

	public override void OnReleased(SnapperHolder sh)
	{
		base.OnReleased(sh);
		BehaviourDecisionBase behaviourDecisionBase = GetParentObject().GetComponent<BehaviourDecisionBase>();
		if (behaviourDecisionBase != null)
		{
			behaviourDecisionBase.Get<SnappedDecisionType>().SetOn(false);
		}
	}
}
