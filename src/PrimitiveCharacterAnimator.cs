/*
 * Animator variant for characters driven by the legacy Animation component. A main animation
 * cross-fades over 0.4 seconds to the clip with the same name, while layer weights and arm
 * overlays do nothing. Init and ResetState return to the configured normal animation.
 */
using UnityEngine;

public class PrimitiveCharacterAnimator : CharacterAnimator
{
    [SerializeField]
    protected Animation m_Animation;

    [SerializeField]
    protected string m_NormalAnimation;

    protected string m_LastAnimation;

    protected override void Init()
    {
        base.Init();
        m_LastAnimationName = m_NormalAnimation;
        SetMainAnimation(m_NormalAnimation);
    }

    public override void ResetState()
    {
        m_LastAnimationName = m_NormalAnimation;
        SetMainAnimation(m_NormalAnimation);
    }

    public override void SetMainAnimation(string animation)
    {
        if (animation != null && animation != string.Empty)
        {
            // Names with no matching clip are ignored and not recorded.
            if (m_Animation.GetClip(animation) != null)
            {
                m_Animation.CrossFade(animation, 0.4f);
                m_LastAnimationName = animation;
            }
        }
    }

    public string GetNormalAnimation()
    {
        return m_NormalAnimation;
    }

    protected override void SetLayerWeight(CharacterAnimatorLayer layer, float weight, float speed)
    {
    }

    protected override void RenewSecondAnimation()
    {
    }
}
