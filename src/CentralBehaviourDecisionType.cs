/*
 * Chooses the character's idle and drag animation state names from the flags of its sibling
 * decision types, and keeps band-music registration in step with the central flag. SetOn registers
 * the character with MusicBandLogic when the flag turns on while an instrument is in use, and
 * unregisters it in every other case, but only when a RegisterManager with that component exists.
 * Both animation getters read all sibling flags up front, then take the first match in a fixed
 * priority order that begins with bow/spear and then instrument. The instrument case reads the
 * state name from the parameters of the object mounted on the body trigger.
 */
using UnityEngine;

public class CentralBehaviourDecisionType : CentralBehaviourDecisionTypeBase
{
    public override void SetOn(bool e)
    {
        // The base flag update and animation refresh happen before registration.
        base.SetOn(e);

        CharacterBase character = m_Parent.GetComponent<CharacterBase>();
        bool usingInstrument = m_Parent.Get<InstrumentDecisionType>().IsOn();
        // Without a RegisterManager or MusicBandLogic, registration is skipped but the flag is
        // still set.
        if (RegisterManager.Instance != null && RegisterManager.Instance.GetComponent<MusicBandLogic>() != null)
        {
            if (e && usingInstrument)
            {
                InstrumentMusicType musicType = m_Parent.Get<InstrumentDecisionType>().GetMusicType();
                RegisterManager.Instance.GetComponent<MusicBandLogic>().Register(character, musicType);
            }
            else
            {
                RegisterManager.Instance.GetComponent<MusicBandLogic>().Unregister(character);
            }
        }
    }

    /// <summary>
    /// Exactly one branch applies, so for example bow/spear together with juggling yields the bow
    /// name; "Idle" remains when no flag is on.
    /// </summary>
    public override string GetAnimationForIdle()
    {
        string s = "Idle";
        CharacterBase character = m_Parent.GetComponent<CharacterBase>();
        bool usingInstrument = m_Parent.Get<InstrumentDecisionType>().IsOn();
        bool usingFakirBalls = m_Parent.Get<FakirDecisionType>().IsOn();
        bool usingJugglingBalls = m_Parent.Get<JugglingBallsDecisionType>().IsOn();
        bool usingWalkingStilts = m_Parent.Get<WalkingStiltsDecisionType>().IsOn();
        bool usingBothHands = m_Parent.Get<BothHandsDecisionType>().IsOn();
        bool usingSnakeFlute = m_Parent.Get<SnakeFluteDecisionType>().IsOn();
        bool usingBowSpear = m_Parent.Get<BowSpearDecisionType>().IsOn();
        bool bowSpearDirection = m_Parent.Get<BowSpearDecisionType>().GetDirection();
        bool usingToyShaker = m_Parent.Get<ToyShakerDecisionType>().IsOn();

        if (usingBowSpear)
        {
            if (bowSpearDirection)
            {
                s = "BowRight";
            }
            else
            {
                s = "BowLeft";
            }
        }
        else if (usingInstrument)
        {
            // The lambdas assign to the captured s; if they assign nothing, the method returns
            // "Idle".
            m_Parent.Run<CharacterScelet>( scelet =>
            {
                InstrumentAM iam = (InstrumentAM)scelet.m_BodyTrigger.GetMounted();
                m_Parent.Run<CharacterAnimator>(a => s = ((DataAnimatingMount)iam.Parameters()).m_AnimationStateName);
            });
        }
        else if (usingSnakeFlute)
        {
            s = "SingDuda";
        }
        else if (usingFakirBalls)
        {
            s = "FakyroLazda";
        }
        else if (usingJugglingBalls)
        {
            s = "JugglingBalls";
        }
        else if (usingWalkingStilts)
        {
            s = "Kojukai";
        }
        else if (usingToyShaker)
        {
            s = "PlayTambourine";
        }
        else if (usingBothHands)
        {
            s = "Hold";
        }
        else if (RegisterManager.Instance != null &&
                 RegisterManager.Instance.GetComponent<MusicBandLogic>() != null &&
                 RegisterManager.Instance.GetComponent<MusicBandLogic>().IsDancing(character))
        {
            s = "Dancing";
        }

        return s;
    }

    /// <summary>
    /// Drag starts from "Dragging" and has no dancing case; juggling is checked before fakir here,
    /// the reverse of the idle order.
    /// </summary>
    public override string GetAnimationForDrag()
    {
        string s = "Dragging";
        CharacterBase character = m_Parent.GetComponent<CharacterBase>();
        bool usingInstrument = m_Parent.Get<InstrumentDecisionType>().IsOn();
        bool usingFakirBalls = m_Parent.Get<FakirDecisionType>().IsOn();
        bool usingJugglingBalls = m_Parent.Get<JugglingBallsDecisionType>().IsOn();
        bool usingBothHands = m_Parent.Get<BothHandsDecisionType>().IsOn();
        bool usingWalkingStilts = m_Parent.Get<WalkingStiltsDecisionType>().IsOn();
        bool usingSnakeFlute = m_Parent.Get<SnakeFluteDecisionType>().IsOn();
        bool usingBowSpear = m_Parent.Get<BowSpearDecisionType>().IsOn();
        bool bowSpearDirection = m_Parent.Get<BowSpearDecisionType>().GetDirection();
        bool usingToyShaker = m_Parent.Get<ToyShakerDecisionType>().IsOn();

        if (usingBowSpear)
        {
            if (bowSpearDirection)
            {
                s = "BowRight";
            }
            else
            {
                s = "BowLeft";
            }
        }
        else if (usingInstrument)
        {
            m_Parent.Run<CharacterScelet>( scelet =>
            {
                // A missing body trigger leaves s as "Dragging".
                if (scelet.m_BodyTrigger != null)
                {
                    InstrumentAM iam = (InstrumentAM)scelet.m_BodyTrigger.GetMounted();
                    DataAnimatingMount parameters = (DataAnimatingMount)iam.Parameters();
                    m_Parent.Run<CharacterAnimator>(a => s = parameters.m_AnimationStateName);
                }
            });
        }
        else if (usingSnakeFlute)
        {
            s = "SingDuda";
        }
        else if (usingJugglingBalls)
        {
            s = "JugglingBalls";
        }
        else if (usingFakirBalls)
        {
            s = "FakyroLazda";
        }
        else if (usingWalkingStilts)
        {
            s = "Kojukai";
        }
        else if (usingToyShaker)
        {
            s = "PlayTambourine";
        }
        else if (usingBothHands)
        {
            s = "Hold";
        }

        // For example, with only the toy shaker flag on, every earlier branch fails and
        // "PlayTambourine" is returned.
        return s;
    }
}
