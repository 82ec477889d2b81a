/*
 * Adds a second Animation layer to the horse animator. Each accepted main animation name is paired
 * with a griffin alt clip, and a few names are redirected to a different main clip. The last alt
 * clip name is kept, so it can be crossfaded again after the object is re-enabled.
 */
using UnityEngine;

public class GriffinAnimator : HorseAnimator
{
    [SerializeField]
    protected Animation m_AltAnimation;

    protected string m_LastAnimationNameAlt = string.Empty;

    protected override void OnEnable()
    {
        // The alt name is read before base.OnEnable runs and applied again afterwards. The alt
        // clip restored is therefore the one set before enabling, even if the base call goes
        // through SetMainAnimation.
        var a_type = m_LastAnimationNameAlt;

        base.OnEnable();

        SetAltAnimation(a_type);
    }

    public override void SetMainAnimation(string animation)
    {
        if (animation != string.Empty)
        {
            switch (animation)
            {
                case "Dancing":
                    base.SetMainAnimation(animation);
                    SetAltAnimation("GriffinIdle");
                    break;
                case "Lay":
                    // "Lay" plays the Lay2 main clip, and "CompactIdle" plays Idle. Only the alt
                    // clip tells them apart from Lay2 and Idle.
                    base.SetMainAnimation("Lay2");
                    SetAltAnimation("GriffinLay");
                    break;
                case "Lay2":
                    base.SetMainAnimation(animation);
                    SetAltAnimation("GriffinLay");
                    break;
                case "Idle":
                    base.SetMainAnimation(animation);
                    SetAltAnimation("GriffinIdle");
                    break;
                case "CompactIdle":
                    base.SetMainAnimation("Idle");
                    SetAltAnimation("GriffinCompactIdle");
                    break;
                case "Fly":
                    base.SetMainAnimation(animation);
                    SetAltAnimation("GriffinFly", 0.6F);
                    break;
                case "IdleStatic":
                    base.SetMainAnimation(animation);
                    SetAltAnimation("GriffinIdle");
                    break;
                // Unknown names change neither layer, and empty names are ignored as well.
                default:
                    break;
            }
        }
    }

    protected void SetAltAnimation(string a, float time = 0.4F)
    {
        // The name is recorded even when the Animation is inactive, so OnEnable can replay it
        // later. The default fade is 0.4 seconds, and Fly uses 0.6.
        m_LastAnimationNameAlt = a;

        if (a != string.Empty)
        {
            if (m_AltAnimation.isActiveAndEnabled)
            {
                m_AltAnimation.CrossFade(a, time);
            }
        }
    }
}
