/*
 * Picks the harpy's body animation: flying comes first, then dancing with the music band when
 * idle, and "Idle" otherwise.
 */
using System;

public class HarpyCentralBehaviourDecisionType : CentralBehaviourDecisionType
{
    public string GetBodyAnimationForIdle()
    {
        string animation = "Idle";

        // Any exception inside, such as one from a missing component or manager, is swallowed and
        // leaves "Idle".
        try
        {
            var ch = m_Parent.GetComponent<CharacterBase>();
            if (m_Parent.Get<FlyDecisionType>().IsOn())
            {
                animation = "Fly";
            }
            else if (RegisterManager.Instance.GetComponent<MusicBandLogic>().IsDancing(ch))
            {
                animation = "Dancing";
            }
        }
        catch (Exception) { }

        return animation;
    }

    public string GetBodyAnimationForDrag()
    {
        string animation = "Idle";

        try
        {
            if (m_Parent.Get<FlyDecisionType>().IsOn())
            {
                animation = "Fly";
            }
        }
        catch (Exception) { }

        return animation;
    }
}
