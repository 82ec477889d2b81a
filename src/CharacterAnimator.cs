/*
 * Drives a Mecanim Animator for a character from a single main animation name plus optional arm
 * overlays. SetMainAnimation records the name, clears the bool parameter that the previous call
 * set, then sets parameters and fades the Base and Dragging layers for each known name; any other
 * name is used as an animator bool parameter. Arm overlay weights are kept in m_SecondAnimations
 * and reapplied to the arm layers after every main change. While the component is disabled, only
 * the name is recorded, and OnEnable replays it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Animator base layers:
// 0 - Base
// 1 - Transition for start
// 2 - Left Arm
// 3 - Right Arm
// 4 - Transition for drag
// 5 - Dragging
// 6 - Distortion
public class CharacterAnimator : CharacterAnimatorBase
{
    /// <summary>
    /// Chosen once in Init from a fixed list of idle indices and reused on every "Idle" request.
    /// </summary>
    protected int m_IdleAnimationNumber;
    /// <summary>
    /// Name of the bool parameter currently set true, so the next call can clear it; empty means
    /// none.
    /// </summary>
    protected string m_LastBaseAnimation = string.Empty;
    /// <summary>
    /// The last requested name, recorded even while disabled so that OnEnable can replay it.
    /// </summary>
    protected string m_LastAnimationName = string.Empty;
    /// <summary>
    /// Overlay weight per key; only "LeftArm" and "RightArm" are read by RenewSecondAnimation.
    /// </summary>
    protected Dictionary<string, float> m_SecondAnimations = new Dictionary<string, float>();

    protected override void Init()
    {
        base.Init();

        int[] availableIdles = { 0, 1, 2, 4, 5 };
        // Random.Range with ints excludes the upper bound, so the index is 0 to 4, picking one of
        // the five listed values.
        m_IdleAnimationNumber = availableIdles[UnityEngine.Random.Range(0, availableIdles.Length)];
    }

    protected override void OnEnable()
    {
        // The animation is replayed before the base OnEnable restores the animator speed.
        SetMainAnimation(m_LastAnimationName);
        base.OnEnable();
    }

    public virtual void SetMainAnimation(string animation)
    {
        // An empty name is ignored entirely and is not recorded.
        if (animation != string.Empty)
        {
            m_LastAnimationName = animation;
            if (isActiveAndEnabled)
            {
                if (m_LastBaseAnimation != string.Empty)
                {
                    // Turns off the parameter set by a previous "Dancing", "StaticIdle" or
                    // custom-name call.
                    m_Animator.SetBool(m_LastBaseAnimation, false);
                    m_LastBaseAnimation = string.Empty;
                }
                switch (animation)
                {
                    case "Dancing":
                        SetLayerWeight(CharacterAnimatorLayer.Base, 1.0f, 5.0f);
                        SetLayerWeight(CharacterAnimatorLayer.Dragging, 0.0f, 5.0f);
                        m_Animator.SetInteger("IdleIndex", -1);
                        // Picks one of dance indices 0 to 5.
                        m_Animator.SetInteger("DanceIndex", UnityEngine.Random.Range(0, 6));
                        m_Animator.SetBool("Dance", true);
                        m_Animator.SetBool("IdleStatic", false);
                        m_LastBaseAnimation = "Dance";
                        break;

                    case "Idle":
                        SetLayerWeight(CharacterAnimatorLayer.Base, 1.0f, 5.0f);
                        SetLayerWeight(CharacterAnimatorLayer.Dragging, 0.0f, 5.0f);
                        // Idle sets no bool, so m_LastBaseAnimation stays empty and the next call
                        // has nothing to clear.
                        m_Animator.SetInteger("IdleIndex", m_IdleAnimationNumber);
                        m_Animator.SetBool("IdleStatic", false);
                        break;

                    case "StaticIdle":
                        SetLayerWeight(CharacterAnimatorLayer.Base, 0.0f, 5.0f);
                        SetLayerWeight(CharacterAnimatorLayer.Dragging, 0.0f, 5.0f);
                        m_Animator.SetInteger("IdleIndex", -1);
                        m_Animator.SetBool("IdleStatic", true);
                        m_LastBaseAnimation = "IdleStatic";
                        break;

                    case "Dragging":
                        // Only raises the drag layer; base-layer parameters are left as they were.
                        SetLayerWeight(CharacterAnimatorLayer.Dragging, 1.0f, 5.0f);
                        break;

                    default:
                        SetLayerWeight(CharacterAnimatorLayer.Base, 1.0f, 5.0f);
                        SetLayerWeight(CharacterAnimatorLayer.Dragging, 0.0f, 5.0f);
                        // The name is used directly as a bool parameter, e.g. "BowRight" sets bool
                        // BowRight true until the next main change clears it.
                        m_Animator.SetBool(animation, true);
                        m_LastBaseAnimation = animation;
                        break;
                }
                this.Run<CharacterCoat>(coat =>
                {
                    float scale = 1.0f;
                    // The three seated names halve the coat scale; every other name restores it to
                    // 1.
                    if (animation == "Chair" || animation == "SitGround" || animation == "Throne")
                    {
                        scale = 0.5f;
                    }
                    coat.SetScale(scale, false);
                });
                RenewSecondAnimation();
                // The distortion layer is on only when a CharacterDwarf component is present.
                EnableDistortionLayer(GetComponent<CharacterDwarf>() != null);
            }
        }
    }

    public void AddSecondAnimation(string animation, float weight)
    {
        m_SecondAnimations[animation] = weight;
        RenewSecondAnimation();
    }

    public void RemoveSecondAnimation(string animation)
    {
        m_SecondAnimations.Remove(animation);
        RenewSecondAnimation();
    }

    /// <summary>
    /// Each arm layer fades at speed 2 to its stored weight, or to 0 when no entry exists.
    /// </summary>
    protected virtual void RenewSecondAnimation()
    {
        var clothesId = 1;
        var leftArmWeight = false || (clothesId == 1 && m_SecondAnimations.ContainsKey("LeftArm")) ?
                                m_SecondAnimations["LeftArm"] : 0.0f;
        SetLayerWeight(CharacterAnimatorLayer.LeftArm, leftArmWeight, 2.0f);
        var rightArmWeight = clothesId == 1 && m_SecondAnimations.ContainsKey("RightArm") ?
                                m_SecondAnimations["RightArm"] : 0.0f;
        SetLayerWeight(CharacterAnimatorLayer.RightArm, rightArmWeight, 2.0f);
    }

    public void EnableDistortionLayer(bool value)
    {
        // Acts only when the animator has exactly MaxCharacterAnimatorLayer layers; otherwise the
        // call does nothing.
        if (m_Animator.layerCount == (int)CharacterAnimatorLayer.MaxCharacterAnimatorLayer)
        {
            m_Animator.SetLayerWeight((int)CharacterAnimatorLayer.Distortion, value ? 1.0f : 0.0f);
        }
    }

    public void SetTrampolineJumpType(int i)
    {
        m_Animator.SetInteger("TrampolineIndex", i);
    }

    public override void ResetState()
    {
        base.ResetState();
        m_LastAnimationName = string.Empty;
        m_LastBaseAnimation = string.Empty;
        m_SecondAnimations.Clear();
        // With the overlays cleared, both arm layers fade to 0.
        RenewSecondAnimation();
    }
}
