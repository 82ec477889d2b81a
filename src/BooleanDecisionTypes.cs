/// <summary>
/// Defines on/off decision types. The base type stores a flag and, when it is set, asks the
/// parent's current behaviour model to refresh its action animation; the no-animation variant only
/// stores the flag. Most subclasses are empty and differ only by type, which is what
/// BehaviourDecisionBase uses to find them. The bow/spear type adds a direction flag, and the
/// central base supplies default animation names.
/// </summary>
public class BoolDecisionType : DecisionTypeBase
{
    protected bool m_On;

    public virtual void SetOn(bool e)
    {
        m_On = e;
        RefreshAnimation();
    }

    /// <summary>
    /// Only clears the flag; no animation refresh is triggered.
    /// </summary>
    public override void ResetState()
    {
        m_On = false;
    }

    public bool IsOn()
    {
        return m_On;
    }
}

public class BoolNoAnimationAffectDecisionType : BoolDecisionType
{
    /// <summary>
    /// Stores the flag without the animation refresh that the base performs.
    /// </summary>
    public override void SetOn(bool e)
    {
        m_On = e;
    }
}

public class JugglingBallsDecisionType : BoolDecisionType
{
}

public class ToyShakerDecisionType : BoolDecisionType
{
}

public class WalkingStiltsDecisionType : BoolDecisionType
{
}

public class BothHandsDecisionType : BoolDecisionType
{
}

public class FakirDecisionType : BoolDecisionType
{
}

public class ChainedDecisionType : BoolDecisionType
{
}

public class SnappedDecisionType : BoolDecisionType
{
}

public class FlyDecisionType : BoolNoAnimationAffectDecisionType
{
}

public class BowSpearDecisionType : BoolDecisionType
{
    protected bool m_Direction;

    public virtual void SetOn(bool e, bool direction)
    {
        // The direction is stored before SetOn so that the refresh triggered there already sees
        // the new direction.
        m_Direction = direction;
        SetOn(e);
    }

    public bool GetDirection()
    {
        return m_Direction;
    }
}

public class DrinkDecisionType : BoolNoAnimationAffectDecisionType
{
}

public class EatDecisionType : BoolNoAnimationAffectDecisionType
{
}

public class EmoteDecisionType : BoolNoAnimationAffectDecisionType
{
}

public class CentralBehaviourDecisionTypeBase : BoolDecisionType
{
    public virtual string GetAnimationForIdle()
    {
        return "Idle";
    }

    public virtual string GetAnimationForDrag()
    {
        return "Idle";
    }
}
