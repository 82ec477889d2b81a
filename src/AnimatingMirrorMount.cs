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
        // For a trigger whose name contains "Left", z rotation, x scale and all three position
        // components are negated. A position of (0.2, 0.1, 0.3) becomes (-0.2, -0.1, -0.3) on the
        // left and (0.2, -0.1, -0.3) on other triggers.
        OnMountedSilent(ct);
        Vector3 rotation, scale, position;
        if (ct.name.Contains("Left"))
        {
            rotation = new Vector3(Parameters().m_Rotation.x, Parameters().m_Rotation.y, Parameters().m_Rotation.z * -1f);
            scale = new Vector3(Parameters().m_Scale.x * -1, Parameters().m_Scale.y, Parameters().m_Scale.z);
            position = new Vector3(Parameters().m_Position.x * -1, Parameters().m_Position.y * -1, Parameters().m_Position.z * -1);
        }
        else
        {
            rotation = new Vector3(Parameters().m_Rotation.x, Parameters().m_Rotation.y, Parameters().m_Rotation.z);
            scale = new Vector3(Parameters().m_Scale.x, Parameters().m_Scale.y, Parameters().m_Scale.z);
            position = new Vector3(Parameters().m_Position.x, Parameters().m_Position.y * -1, Parameters().m_Position.z * -1);
        }
        Run<BehaviourModelBase>(c => c.CreatePlacementModel("MountSnap", "", new StandardMountSnapPlacementModelParams(ct.transform, position, rotation, scale, () => {
            PlayEffects(ct);
            ct.PlayEffects(this);
        })));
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
