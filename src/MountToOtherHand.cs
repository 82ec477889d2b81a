/*
 * When a mount is dropped on a trigger of the other hand, it moves to the configured hand, found
 * by a fixed hierarchy path from the trigger's m_Parent. A trigger of the matching hand uses the
 * base parenting.
 */
using System;

using UnityEngine;

public class MountToOtherHand : AnimatingMount
{
    public enum HandType
    {
        Both,
        Left,
        Right
    }

    private CharacterTrigger m_OtherHand;
    public HandType m_HandType;
    /// <summary>
    /// With HandType.Both neither branch runs, and the parent is left unchanged.
    /// </summary>
    public override void SetParent(Transform t, CharacterStanding character)
    {
        if(m_HandType == HandType.Left)
        {
            if (!t.name.Contains("Left"))
            {
				// The path must match the character hierarchy exactly; Find returns null for a
				// missing node.
				m_OtherHand = t.GetComponent<CharacterTrigger>().m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/LefttArm1 1/LeftArm2 1/LeftArm3 1").GetComponent<CharacterTrigger>();

                transform.SetParent(m_OtherHand.transform);
            }
            else
            {
                base.SetParent(t, character);
            }
        }
        else if (m_HandType == HandType.Right)
        {
            if (!t.name.Contains("Right"))
            {
				m_OtherHand = t.GetComponent<CharacterTrigger>().m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1").GetComponent<CharacterTrigger>();

				transform.SetParent(m_OtherHand.transform);
            }
            else
            {
                base.SetParent(t, character);
            }
        }
    }
}
