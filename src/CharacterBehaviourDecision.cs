/// <summary>
/// Registers the full set of decision types for a regular character, one instance per type, so that
/// siblings such as the central type can query instrument, prop and hand flags through Get.
/// </summary>
public class CharacterBehaviourDecision : BehaviourDecisionBase
{
    public CharacterBehaviourDecision()
    {
        Add(new MagicSizeDecisionType());
        Add(new FakirDecisionType());
        Add(new BothHandsDecisionType());
        Add(new LeftHandDecisionType());
        Add(new RightHandDecisionType());
        Add(new WalkingStiltsDecisionType());
        Add(new JugglingBallsDecisionType());
        Add(new CentralBehaviourDecisionType());
        Add(new InstrumentDecisionType());
        Add(new SnakeFluteDecisionType());
        Add(new ChainedDecisionType());
        Add(new SnappedDecisionType());
        Add(new BowSpearDecisionType());
        Add(new DrinkDecisionType());
        Add(new EatDecisionType());
        Add(new EmoteDecisionType());
        Add(new ToyShakerDecisionType());
    }
}
