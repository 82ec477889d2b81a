/*
 * Adds a PrimitiveCharacterAnimator to the Animation-based selector and resets its main animation
 * to the normal one whenever the object switches between game and GUI mode.
 */
using UnityEngine;

public class AnimationAnimatorBasedSelectificator : AnimationBasedSelectificator
{
    [SerializeField]
    protected PrimitiveCharacterAnimator m_Animator;

    public override void SetGame()
    {
        base.SetGame();
        m_Animator.SetMainAnimation(m_Animator.GetNormalAnimation());
    }

    public override void SetGui()
    {
        m_Animator.SetMainAnimation(m_Animator.GetNormalAnimation());
        base.SetGui();
    }
}
