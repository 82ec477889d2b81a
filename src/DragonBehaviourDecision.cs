/// <summary>
/// The dragon's decision set: the dragon central decision plus the fly, snapped, eat, drink and
/// emote decisions, added in that order.
/// </summary>
public class DragonBehaviourDecision : BehaviourDecisionBase
{
	public DragonBehaviourDecision()
	{
		Add(new DragonCentralBehaviourDecisionType());
		Add(new FlyDecisionType());
		Add(new SnappedDecisionType());
		Add(new EatDecisionType());
		Add(new DrinkDecisionType());
		Add(new EmoteDecisionType());
	}
}
