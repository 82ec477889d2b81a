/*
 * When a mount is dropped on a trigger of the other hand, it moves to the configured hand of the
 * character's skeleton. A trigger of the matching hand uses the base placement.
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
    /// With HandType.Both the mount stays on the trigger it was dropped on.
    /// </summary>
    public override void OnMounted(CharacterTrigger t)
    {
        CharacterTrigger hand = null;
        t.GetParentCharacter().Run<CharacterScelet>(s =>
        {
            if (m_HandType == HandType.Left)
                hand = s.m_LeftTrigger;
            else if (m_HandType == HandType.Right)
                hand = s.m_RightTrigger;
        });

        if (hand != null && hand != t)
        {
            m_OtherHand = hand;
            t.UnMount(this);
            hand.Mount(this);
            return;
        }

        base.OnMounted(t);
    }
}
