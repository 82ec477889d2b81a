/// <summary>
/// Smaller decision set for primitive characters, holding only the central, snapped, eat, drink and
/// emote types.
/// </summary>
public class PrimitiveCharacterBehaviourDecision : BehaviourDecisionBase
{
    public PrimitiveCharacterBehaviourDecision()
    {
        Add(new PrimitiveCentralBehaviourDecisionType());
        Add(new SnappedDecisionType());
        Add(new EatDecisionType());
        Add(new DrinkDecisionType());
        Add(new EmoteDecisionType());
    }
}

/// <summary>
/// The idle animation is "Dancing" when MusicBandLogic reports this character dancing and "Idle"
/// otherwise; drag keeps the base "Idle".
/// </summary>
public class PrimitiveCentralBehaviourDecisionType : CentralBehaviourDecisionTypeBase
{
    public override string GetAnimationForIdle()
    {
        string s = "Idle";
        CharacterBase character = m_Parent.GetComponent<CharacterBase>();
        if (RegisterManager.Instance != null &&
                           RegisterManager.Instance.GetComponent<MusicBandLogic>() != null &&
                           RegisterManager.Instance.GetComponent<MusicBandLogic>().IsDancing(character))
        {
            s = "Dancing";
        }
        return s;
    }
}
