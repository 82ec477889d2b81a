/*
 * Places a mount on a character trigger and mirrors it for left-side triggers. It can also flip
 * the trigger's "Hand" sprite vertically while mounted and undo that on reset. The empty
 * SetAnimationState override means mounting changes no animation state.
 */
using System;

using UnityEngine;

public class AnimatingMirrorMount : AnimatingMount
{
    public enum MirrorHand
    {
        Left,
        Right
    }
    public bool m_FlipHandSprite;
    public MirrorHand m_MirrorHand = MirrorHand.Right;

    public override void SetAnimationState(CharacterTrigger ct, bool value)
    {

    }

    public override void ApplyMountVisual(CharacterTrigger ct)
    {
        // For a trigger whose name contains "Left", z rotation, x scale and all three position
        // components are negated. A position of (0.2, 0.1, 0.3) becomes (-0.2, -0.1, -0.3) on the
        // left and (0.2, -0.1, -0.3) on other triggers.
        if (ct.name.Contains("Left"))
        {
            m_Trigger = ct;
            transform.localEulerAngles = new Vector3(m_Parameters.m_Rotation.x, m_Parameters.m_Rotation.y, m_Parameters.m_Rotation.z * -1f);
            transform.localScale = new Vector3(m_Parameters.m_Scale.x * -1, m_Parameters.m_Scale.y, m_Parameters.m_Scale.z);
            transform.localPosition = new Vector3(m_Parameters.m_Position.x * -1, m_Parameters.m_Position.y * -1, m_Parameters.m_Position.z * -1);
        }
        else
        {
            m_Trigger = ct;
            transform.localEulerAngles = new Vector3(m_Parameters.m_Rotation.x, m_Parameters.m_Rotation.y, m_Parameters.m_Rotation.z);
            transform.localScale = new Vector3(m_Parameters.m_Scale.x, m_Parameters.m_Scale.y, m_Parameters.m_Scale.z);
            transform.localPosition = new Vector3(m_Parameters.m_Position.x, m_Parameters.m_Position.y * -1, m_Parameters.m_Position.z * -1);
        }

        SetAnimationState(ct, true);
        EnableColliders(false);
        if (m_FlipHandSprite)
        {
            // Needs a child named "Hand" with a SpriteRenderer; ResetVisual clears the same flag.
            ct.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = true;
        }
    }

    public override void ResetVisual(CharacterTrigger ct)
    {
        base.ResetVisual(ct);
        if (m_FlipHandSprite)
        {
            ct.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = false;
        }
    }
}
