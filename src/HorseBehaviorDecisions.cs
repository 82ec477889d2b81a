/// <summary>
/// Horse decision set that replaces the central decision with a horse-specific one and adds an
/// on-saddle flag. While that flag is on, the idle animation becomes Dancing instead of the base
/// choice.
/// </summary>
public class CharacterOnSedleType : BoolDecisionType
{
}

public class HorseBehaviourDecision : PrimitiveCharacterBehaviourDecision
{
    public HorseBehaviourDecision()
    {
        Remove<PrimitiveCentralBehaviourDecisionType>();
        Add(new HorseCentralBehaviourDecisionType());
        Add(new CharacterOnSedleType());
    }
}

public class HorseCentralBehaviourDecisionType : PrimitiveCentralBehaviourDecisionType
{
    public override string GetAnimationForIdle()
    {
        var animation = base.GetAnimationForIdle();
        if (m_Parent.Get<CharacterOnSedleType>().IsOn())
            animation = "Dancing";
        return animation; 
    }
}
