/*
 * A ground idle model that, when the position hub carries a DragonSleepMarker, puts the dragon to
 * sleep 2 seconds after construction or after the last drag. While it sleeps, the head animation
 * stops, the eat, drink and emote decisions are on, and the eyes alternate between closed for 5
 * seconds and open for 3. During a drag, Dragon's calls stop the blinking, keep resetting the
 * timer and wake the dragon on release. Away from the marker, it behaves like the base idle model.
 */
using UnityEngine;

public class DragonGroundIdleStandingPlacementModel : CharacterIdleStandingPlacementModel
{
	protected bool m_OnGoldSand;

	protected float m_TimeToGoSleep;

	protected bool m_SleepingAnim;

	protected bool m_EyesClosed;

	protected bool m_EyesSleepMode;

	protected float m_EyesChangeTime;

	public override void Construct()
	{
		base.Construct();
		m_Parent.Run(delegate(DynamicPosition p)
		{
			PositionHub hub = p.GetHub();
			if (hub != null)
			{
				// A missing hub leaves the flag false, which disables all sleep behaviour.
				m_OnGoldSand = hub.GetComponent<DragonSleepMarker>() != null;
			}
		});
		if (m_OnGoldSand)
		{
			PrepareTimeToGoSleep();
			RefreshActionAnimation();
		}
		SetProcessing(true);
	}

	protected void PrepareTimeToGoSleep()
	{
		if (m_OnGoldSand)
		{
			m_TimeToGoSleep = 2f;
		}
	}

	public override void FixedUpdate()
	{
		if (m_OnGoldSand)
		{
			// The timer counts only while positive, so sleep starts once per countdown; at a 0.02
			// second step, 2 seconds runs out after about 100 steps.
			if (m_TimeToGoSleep > 0f)
			{
				m_TimeToGoSleep -= Time.fixedDeltaTime;
				if (m_TimeToGoSleep < 0f)
				{
					m_SleepingAnim = true;
					RefreshActionAnimation();
				}
			}
			if (m_EyesSleepMode)
			{
				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so both timers
				// advance at the same rate.
				m_EyesChangeTime -= Time.deltaTime;
				if (m_EyesChangeTime < 0f)
				{
					m_EyesClosed = !m_EyesClosed;
					Run(delegate(CharacterEyes a)
					{
						// Closed eyes use Mode1 and open eyes use Mode5.
						a.SetAnimationState(m_EyesClosed ? CharacterEyesState.Mode1 : CharacterEyesState.Mode5);
					});
					PrepareEyesChangeTime();
				}
			}
		}
	}

	public override void RefreshActionAnimation()
	{
		if (!m_OnGoldSand)
		{
			base.RefreshActionAnimation();
			return;
		}
		// On the marker, the base animation choice is replaced by Sleep or Spot, following the
		// sleep flag.
		Sleep(m_SleepingAnim, drag: false);
	}

	protected void Sleep(bool s, bool drag)
	{
		if (!m_OnGoldSand)
		{
			return;
		}
		m_SleepingAnim = s;
		Run(delegate(Dragon d)
		{
			d.HeadAnimationEnable(!s);
		});
		// A wake caused by a drag skips resetting the expression and leaves it to Dragon.
		if (!drag)
		{
			Run(delegate(CharacterEmotions e)
			{
				e.PlayExpression(ExpressionType.Default, loadTemporary: true);
			});
		}
		Run(delegate(CharacterEyes e)
		{
			e.SetAnimationState(s ? CharacterEyesState.Mode1 : CharacterEyesState.None);
		});
		m_EyesClosed = s;
		m_EyesSleepMode = s;
		PrepareEyesChangeTime();
		Run(delegate(BehaviourDecisionBase d)
		{
			d.Get<DrinkDecisionType>().SetOn(s);
			d.Get<EatDecisionType>().SetOn(s);
			d.Get<EmoteDecisionType>().SetOn(s);
		});
		// DragonAnimator plays both of these on the Lay body, with the WingsSleep or WingsSpot
		// wings.
		string animation = (s ? "Sleep" : "Spot");
		Run(delegate(CharacterAnimator a)
		{
			a.SetMainAnimation(animation);
		});
	}

	protected void OnEnable()
	{
		// OnEnable can run before Construct has set a parent; in that case nothing happens.
		if (!(m_Parent == null) && m_OnGoldSand)
		{
			Sleep(s: false, drag: false);
			PrepareTimeToGoSleep();
		}
	}

	public override void Destruct()
	{
		base.Destruct();
		// Leaving the model wakes the dragon and resets the animation controller to process speed
		// 3.
		if (m_OnGoldSand)
		{
			Sleep(s: false, drag: false);
			if (m_OnGoldSand)
			{
				Run(delegate(Dragon d)
				{
					d.SpeedUp();
				});
			}
		}
		SetProcessing(false);
	}

	public void StartDragging()
	{
		if (m_OnGoldSand)
		{
			m_EyesSleepMode = false;
		}
	}

	public void Dragging()
	{
		if (m_OnGoldSand)
		{
			PrepareTimeToGoSleep();
		}
	}

	public void StopDragging()
	{
		if (m_OnGoldSand)
		{
			Sleep(s: false, drag: true);
			PrepareTimeToGoSleep();
		}
	}

	protected void PrepareEyesChangeTime()
	{
		if (m_OnGoldSand)
		{
			// Closed eyes stay closed for 5 seconds and open eyes stay open for 3.
			m_EyesChangeTime = (m_EyesClosed ? 5 : 3);
		}
	}
}
