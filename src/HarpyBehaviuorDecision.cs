/// <summary>
/// Adds the fly decision and replaces the central decision with the harpy version, which picks Fly,
/// Dancing or Idle body animations.
/// </summary>
public class HarpyBehaviuorDecision : CharacterBehaviourDecision
{
    public HarpyBehaviuorDecision()
    {
        this.Add(new FlyDecisionType());
        this.Remove<CentralBehaviourDecisionType>();
        this.Add(new HarpyCentralBehaviourDecisionType());
    }
}
