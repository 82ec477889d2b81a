/// <summary>
/// The dragon's central decision, which returns Fly for both idle and drag while the fly decision
/// is on; otherwise idle uses the base choice and drag uses Idle.
/// </summary>
public class DragonCentralBehaviourDecisionType : PrimitiveCentralBehaviourDecisionType
{
	public override string GetAnimationForIdle()
	{
		string result = base.GetAnimationForIdle();
		if (m_Parent.Get<FlyDecisionType>().IsOn())
		{
			result = "Fly";
		}
		return result;
	}

	public override string GetAnimationForDrag()
	{
		string result = "Idle";
		if (m_Parent.Get<FlyDecisionType>().IsOn())
		{
			result = "Fly";
		}
		return result;
	}
}
