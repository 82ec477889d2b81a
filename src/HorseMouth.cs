/*
 * Horse animator controllers that map main animation names to Animator bools, clearing the
 * previous bool first through StopLastAnimation. HorseAnimator sets a bool named after the
 * animation, and Idle sets none. AvisAnimator drives only Dancing, which it stores and sets as
 * Dance.
 */
using System;
using UnityEngine;

public class AvisAnimator : HorseAnimator
{
    protected override void Init()
    {
        SetMainAnimation("Idle");
    }

    public override void SetMainAnimation(string animation)
    {
        // Because Dancing is stored as Dance, a repeated Dancing call passes this check, clears
        // Dance and sets it again.
        if (m_LastAnimationName != animation)
        {
            StopLastAnimation();
            if (animation == "Dancing")
            {
                animation = "Dance";
                m_Animator.SetBool(animation, true);
            }
            m_LastAnimationName = animation;
        }
    }
}

public class HorseAnimator : CharacterAnimator
{
    protected override void Init()
    {
        SetMainAnimation("Idle");
    }

    public override void SetMainAnimation(string animation)
    {
        if (animation != String.Empty)
        {
            // While the animator is inactive only the name is recorded, and StopLastAnimation can
            // still clear that name later.
            if (isActiveAndEnabled)
            {
                StopLastAnimation();
                switch (animation)
                {
                    case "Idle":
                        break;
                    case "Dancing":
                        m_Animator.SetInteger("DanceIndex", UnityEngine.Random.Range(0,1));
                        m_Animator.SetBool(animation, true);
                        break;
                    case "Lay2":
                    case "Lay":
                    case "Fly":
                    case "IdleStatic":
                        m_Animator.SetBool(animation, true);
                        break;

                }
            }
            m_LastAnimationName = animation;
        }
    }

    protected virtual void StopLastAnimation()
    {
        // Idle and an empty name have no bool to clear.
        if (m_LastAnimationName != "Idle" && m_LastAnimationName != String.Empty)
            m_Animator.SetBool(m_LastAnimationName, false);
    }

    public override void ResetState()
    {
        StopLastAnimation();
        base.ResetState();
    }
}
