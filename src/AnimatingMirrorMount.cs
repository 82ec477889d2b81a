/*
 * Places a mount on a character trigger and mirrors it for left-side triggers. It can also flip
 * the trigger's "Hand" sprite vertically while mounted and undo that when unmounted.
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

    public override void OnMounted(CharacterTrigger ct)
    {
        // For a trigger whose name contains "Left", the pose is mirrored.
        OnMountedSilent(ct);
        SetPlacementOnMounted(ct, ct.name.Contains("Left") ? -1f : 1f);
        if (m_FlipHandSprite)
        {
            // Needs a child named "Hand" with a SpriteRenderer; OnUnMounted clears the same flag.
            ct.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = true;
        }
    }

    public override void OnUnMounted(CharacterTrigger ct)
    {
        base.OnUnMounted(ct);
        if (m_FlipHandSprite)
        {
            ct.transform.Find("Hand").GetComponent<SpriteRenderer>().flipY = false;
        }
    }
}
