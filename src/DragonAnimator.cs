/*
 * Drives the dragon's wings on a second Animation component alongside the base main animation,
 * pairing each known main animation with a wing animation. The wing animation is reapplied
 * whenever the component is enabled again.
 */
using UnityEngine;

public class DragonAnimator : HorseAnimator
{
	[SerializeField]
	protected Animation m_AltAnimation;

	protected string m_LastAnimationNameAlt = string.Empty;

	protected override void OnEnable()
	{
		// The name is captured before base.OnEnable runs, so the wing animation reapplied
		// afterwards is the one from before enabling.
		string lastAnimationNameAlt = m_LastAnimationNameAlt;
		base.OnEnable();
		SetAltAnimation(lastAnimationNameAlt);
	}

	public override void SetMainAnimation(string animation)
	{
		// Empty names are ignored, and names not listed in the switch also change nothing.
		if (!(animation != string.Empty))
		{
			return;
		}
		switch (animation)
		{
		// Spot and Sleep both reuse the Lay body animation; only the wings differ.
		case "Spot":
			base.SetMainAnimation("Lay");
			SetAltAnimation("WingsSpot");
			break;
		case "Idle":
			base.SetMainAnimation(animation);
			SetAltAnimation("WingsIdle");
			break;
		case "Dancing":
			base.SetMainAnimation(animation);
			SetAltAnimation("WingsIdle");
			break;
		case "Lay":
			base.SetMainAnimation(animation);
			SetAltAnimation("WingsLay");
			break;
		case "Sleep":
			base.SetMainAnimation("Lay");
			SetAltAnimation("WingsSleep");
			break;
		case "IdleStatic":
			base.SetMainAnimation(animation);
			SetAltAnimation("WingsIdle");
			break;
		case "Fly":
			base.SetMainAnimation(animation);
			// Fly crossfades the wings over 0.6 seconds instead of the default 0.4.
			SetAltAnimation("WingsFly", 0.6f);
			break;
		}
	}

	protected void SetAltAnimation(string a, float time = 0.4f)
	{
		// The name is recorded even when empty, but only a non-empty name starts a crossfade.
		m_LastAnimationNameAlt = a;
		if (a != string.Empty)
		{
			m_AltAnimation.CrossFade(a, time);
		}
	}
}
