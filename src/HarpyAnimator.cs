/*
 * Splits the harpy's animation between legs and body. A "Lay" main request goes to the body while
 * the main animator plays "Idle". The last body animation is replayed when the object is enabled
 * again.
 */
using UnityEngine;

public class HarpyAnimator : CharacterAnimator
{
    [SerializeField] protected LegAnimator m_LegsAnimator;
    [SerializeField] protected BodyAnimator m_BodyAnimator;

    protected string m_LastBodyAnimation;

    protected override void OnEnable()
    {
        this.SetBodyAnimation(m_LastBodyAnimation);

        base.OnEnable();
    }

    public override void SetMainAnimation(string animation)
    {
        if (animation == "Lay")
        {
            this.SetBodyAnimation(animation);
            animation = "Idle";
        }

        base.SetMainAnimation(animation);
    }

    public void SetBodyAnimation(string animation)
    {
        // Empty names, and calls while the component is inactive, are ignored and leave the
        // remembered animation unchanged.
        if (animation != string.Empty && this.isActiveAndEnabled)
        {
            m_LastBodyAnimation = animation;

            // Legs take Dancing, Idle, Lay and Fly as they are and Idle otherwise, while the body
            // maps Chair to Lay. So "Chair" gives idle legs and a lying body, and BodyAnimator
            // shows any name other than Lay or Fly as Idle.
            if (animation == "Dancing" || animation == "Idle" || animation == "Lay" || animation == "Fly")
            {
                m_LegsAnimator.SetMainAnimation(animation);
            }
            else
            {
                m_LegsAnimator.SetMainAnimation("Idle");
            }

            switch (animation)
            {
                case "Chair":
                    m_BodyAnimator.SetMainAnimation("Lay");
                    break;
                case "Fly":
                    m_BodyAnimator.SetMainAnimation("Fly");
                    break;
                case "Idle":
                    m_BodyAnimator.SetMainAnimation("Idle");
                    break;
                default:
                    m_BodyAnimator.SetMainAnimation(animation);
                    break;
            }
        }
    }
}
