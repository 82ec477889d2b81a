/*
 * Maps named main animations onto Animator bool parameters. It clears the previous animation's
 * bool before setting the new one and ignores repeats of the current name.
 */
using UnityEngine;

public class BabyAnimator : CharacterAnimator
{
    protected override void Init()
	{
        SetMainAnimation("Idle");
    }
    

    public override void SetMainAnimation(string animation)
    {
        // A repeat of the current name returns without touching the Animator.
        if(m_LastAnimationName != animation)
        {
            StopLastAnimation();

            switch(animation)
            {
                case "Chair":
                m_Animator.SetBool("Chair", true);
                break;

                // Idle has no bool of its own, so it clears both Chair and Lay.
                case "Idle":
                m_Animator.SetBool("Chair", false);
                m_Animator.SetBool("Lay", false);
                
                break;

                case "IdleStatic":
                m_Animator.SetBool(animation, true);
                break;

                
            }

            // Names missing from the switch are still recorded, so StopLastAnimation will later
            // clear a bool of that name.
            m_LastAnimationName = animation;

        }
    }

    protected void StopLastAnimation()
    {
        // Idle is skipped because it is not a bool parameter, and an empty name is skipped as
        // well.
        if(m_LastAnimationName != "Idle")
        {
            if(m_LastAnimationName != string.Empty)
            m_Animator.SetBool(m_LastAnimationName, false);
        }
        
    }

    public override void ResetState()
    {
        StopLastAnimation();
        
        base.ResetState();
    }
}
