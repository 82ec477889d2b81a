/*
 * Drives the arm animation layers and bow shooting from what the hand triggers of CharacterScelet
 * hold. HandsMountMade looks for a bow in one hand and an arrow in the other, upgrades the arrow
 * visual to the bow's element type, raises both arm layers, plays the prepare sound and sets
 * BowSpearDecisionType with a direction. The BowShotLeft and BowShotRight keyframes release the
 * arrow into a SpearFly placement and clear that decision. Refresh then weights each arm layer
 * from the mount, target and body-trigger state.
 */
using System;
using UnityEngine;

public class CharacterTriggerAnimationCenter : InteractableObject
{
	public void HandsMountMade(bool mount)
	{
		this.Run(delegate(CharacterScelet scelet)
		{
			CharacterTriggerHand m_RightTrigger = scelet.m_RightTrigger;
			CharacterTriggerHand m_LeftTrigger = scelet.m_LeftTrigger;
			bool direction = false;
			bool shoot = false;
			// Bow in the right hand with the arrow in the left leaves direction false. The
			// mirrored case below sets direction to true.
			if (IsMounted(m_RightTrigger) == BowMountType.Bow && IsMounted(m_LeftTrigger) == BowMountType.Spear)
			{
				ArrowElementType bowType = m_RightTrigger.GetMounted().GetComponent<BowType>().GetBowType();
				// Simple leaves the arrow visual unchanged; only element types above Simple are
				// applied to the arrow.
				if (bowType > ArrowElementType.Simple)
				{
					m_LeftTrigger.GetMounted().GetComponent<ArrowElement>().ChangeArrowVisual(bowType, true);
				}
				shoot = true;
			}
			else if (IsMounted(m_LeftTrigger) == BowMountType.Bow && IsMounted(m_RightTrigger) == BowMountType.Spear)
			{
				ArrowElementType bowType2 = m_LeftTrigger.GetMounted().GetComponent<BowType>().GetBowType();
				if (bowType2 > ArrowElementType.Simple)
				{
					m_RightTrigger.GetMounted().GetComponent<ArrowElement>().ChangeArrowVisual(bowType2, true);
				}
				shoot = true;
				direction = true;
			}
			if (shoot)
			{
				this.Run(delegate(CharacterAnimator a)
				{
					a.AddSecondAnimation("LeftArm", 1f);
					a.AddSecondAnimation("RightArm", 1f);
				});
				SoundManager.Instance.CreateAudio(MountainSounds.Floor3.ArrowPrepare, 0.6f, loop: false, base.transform, useSpatialPosition: true);
			}
			this.Run(delegate(BehaviourDecisionBase d)
			{
				BowSpearDecisionType bowSpearDecisionType = d.Get<BowSpearDecisionType>();
				if (bowSpearDecisionType != null)
				{
					// This also runs when shoot is false, so a pair that does not match switches
					// the decision off.
					bowSpearDecisionType.SetOn(shoot, direction);
				}
			});
		});
	}

	public override void AnimationKeyFrame(string key)
	{
		// Every other keyframe is ignored.
		if (!(key == "BowShotLeft") && !(key == "BowShotRight"))
		{
			return;
		}
		// A character in the GUI skips the release and the decision change but still gets the
		// Refresh below.
		if (!GetComponent<CharacterBase>().IsInGui())
		{
			CharacterTriggerHand trigger = null;
			this.Run(delegate(CharacterScelet scelet)
			{
				CharacterTriggerHand m_RightTrigger = scelet.m_RightTrigger;
				CharacterTriggerHand m_LeftTrigger = scelet.m_LeftTrigger;
				// The left hand is checked first, so when both hands hold arrows the left arrow is
				// fired.
				if (IsMounted(m_LeftTrigger) == BowMountType.Spear)
				{
					trigger = m_LeftTrigger;
				}
				else if (IsMounted(m_RightTrigger) == BowMountType.Spear)
				{
					trigger = m_RightTrigger;
				}
			});
			if (trigger != null)
			{
				Mount mounted = trigger.GetMounted();
				// The arrow is unmounted from the hand first; its parent object is then unlocked
				// and given the SpearFly placement.
				trigger.UnMount(mounted);
				mounted.GetParentObject().Run(delegate(BehaviourModelBase bm)
				{
					bm.UnLockForced();
					bm.CreatePlacementModel("SpearFly", string.Empty);
				});
				SoundManager.Instance.CreateAudio(MountainSounds.Floor3.ArrowRelease, 0f, loop: false, base.transform, useSpatialPosition: true);
			}
			this.Run(delegate(BehaviourDecisionBase d)
			{
				d.Get<BowSpearDecisionType>()?.SetOn(false);
			});
		}
		Refresh();
	}

	/// <summary>
	/// Classifies a hand by its mount's parent tag. "Arrow" gives Spear and "Bow" gives Bow, each
	/// only when the mount has the matching component. A missing component is logged and gives
	/// None, as do an empty hand and any other tag.
	/// </summary>
	protected BowMountType IsMounted(CharacterTriggerHand t)
	{
		Mount mounted = t.GetMounted();
		if (mounted != null)
		{
			ObjectBase parentObject = mounted.GetParentObject();
			if (parentObject.CompareTag("Arrow"))
			{
				if (mounted.GetComponent<ArrowElement>() == null)
				{
					AnalyticsManager.LogException(new Exception("Bow has no ArrowElement component"), "Object name " + parentObject.name);
					return BowMountType.None;
				}
				return BowMountType.Spear;
			}
			if (parentObject.CompareTag("Bow"))
			{
				if (mounted.GetComponent<BowType>() == null)
				{
					AnalyticsManager.LogException(new Exception("Bow has no BowType component"), "Object name " + parentObject.name);
					return BowMountType.None;
				}
				return BowMountType.Bow;
			}
		}
		return BowMountType.None;
	}

	public void Refresh()
	{
		// Weights: both arms get 1 when the body trigger holds something or the bow decision is
		// on. Otherwise each arm gets 1 if its hand is mounted, 0.5 if its hand or the body
		// trigger has targets, and 0 if not. Example: an empty left hand near a target gives
		// LeftArm 0.5.
		this.Run(delegate(CharacterScelet scelet)
		{
			this.Run(delegate(CharacterAnimator a)
			{
				this.Run(delegate(BehaviourDecisionBase d)
				{
					CharacterTriggerHand m_RightTrigger = scelet.m_RightTrigger;
					CharacterTriggerHand m_LeftTrigger = scelet.m_LeftTrigger;
					CharacterTriggerBody m_BodyTrigger = scelet.m_BodyTrigger;
					bool flag = false;
					BowSpearDecisionType bowSpearDecisionType = d.Get<BowSpearDecisionType>();
					if (bowSpearDecisionType != null)
					{
						flag = bowSpearDecisionType.IsOn();
					}
					if ((m_BodyTrigger != null && m_BodyTrigger.GetMounted() != null) || flag)
					{
						a.AddSecondAnimation("LeftArm", 1f);
						a.AddSecondAnimation("RightArm", 1f);
					}
					else
					{
						if (m_LeftTrigger.GetMounted() != null)
						{
							a.AddSecondAnimation("LeftArm", 1f);
						}
						else if (m_LeftTrigger.HasTargets() || (m_BodyTrigger != null && m_BodyTrigger.HasTargets()))
						{
							a.AddSecondAnimation("LeftArm", 0.5f);
						}
						else
						{
							a.AddSecondAnimation("LeftArm", 0f);
						}
						if (m_RightTrigger.GetMounted() != null)
						{
							a.AddSecondAnimation("RightArm", 1f);
						}
						else if (m_RightTrigger.HasTargets() || (m_BodyTrigger != null && m_BodyTrigger.HasTargets()))
						{
							a.AddSecondAnimation("RightArm", 0.5f);
						}
						else
						{
							a.AddSecondAnimation("RightArm", 0f);
						}
					}
				});
			});
		});
	}
}
