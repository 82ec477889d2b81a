/// <summary>
/// Adds the baby's own left-hand decision type to the decisions the base class sets up.
/// </summary>
public class BabyBehaviourDecision : PrimitiveCharacterBehaviourDecision
{
    public BabyBehaviourDecision()
    {
        this.Add(new BabyLeftHandDecisionType());
    }
}
