/*
 * Holder for a bucket a character stands in. When the bucket's direct parent has a
 * WellSnapperHolder, snapping a character drops the two-hand and left-leg items it carries and
 * turns off its hand pickup triggers. Releasing the character turns the triggers back on.
 */
using UnityEngine;

public class BucketCharSnapper : SnapperHolderAnimation
{
    public override void OnSnapped(Snapper snapper)
    {
        base.OnSnapped(snapper);
        if (IsOnWell())
        {
            ClearSittingCharacter();
            EnableItemPicking(false);
        }
    }

    public override void OnReleased(Snapper snapper)
    {
        base.OnReleased(snapper);
        if (IsOnWell())
        {
            EnableItemPicking(true, snapper);
        }
    }

    public void ClearSittingCharacter()
    {
        // Assumes at least one snapped object and treats the first one as the sitting character.
        GameObject chara = m_SnappedObjects[0].gameObject;
        if (chara != null)
        {
            Character current_ch = chara.GetComponent<Character>();
            if (current_ch != null)
            {
                // If holding two hands
                Mount m1 = current_ch.m_RightTrigger.GetMountByType(MountType.BothHands);
                if (m1 != null)
                {
                    current_ch.m_RightTrigger.UnMount(m1, false);
                    current_ch.m_RightTrigger.TweenMountDown(m1, Vector3.zero);
                }
                // If holding two hands
                Mount m2 = current_ch.m_LeftTrigger.GetMountByType(MountType.BothHands);
                if (m2 != null)
                {
                    current_ch.m_LeftTrigger.UnMount(m2, false);
                    current_ch.m_LeftTrigger.TweenMountDown(m2, Vector3.zero);
                }
                // If holding something on left leg
                Mount m3 = current_ch.m_LeftLegTrigger.GetMountByType(MountType.LeftLeg);
                if (m3 != null)
                {
                    current_ch.m_LeftLegTrigger.UnMount(m3, false);
                    current_ch.m_LeftLegTrigger.TweenMountDown(m3, Vector3.zero);
                }
            }
        }
    }

    public void EnableItemPicking(bool state, Snapper snapper = null)
    {
        // With no snapper given, this falls back to m_SnappedCharacter, which is the path
        // OnSnapped takes. OnReleased passes the released snapper, so the character leaving is the
        // one whose triggers are re-enabled.
        var sCh = snapper == null ? m_SnappedCharacter: snapper.GetComponent<CharacterStanding>();
        sCh.m_LeftTrigger.GetComponent<BoxCollider2D>().enabled = state;
        sCh.m_RightTrigger.GetComponent<BoxCollider2D>().enabled = state;

        // Both casts require the hand triggers to be CharacterTriggerHand; otherwise they throw
        // InvalidCastException.
        var leftTriggerHand = (CharacterTriggerHand)sCh.m_LeftTrigger;
        var rightTriggerHand = (CharacterTriggerHand)sCh.m_RightTrigger;

        // Layer weights are zeroed only when disabling. Enabling leaves them as they are.
        if (!state)
        {
            leftTriggerHand.SetLayerWeight(0f);
            rightTriggerHand.SetLayerWeight(0f);
        }

        sCh.m_LeftTrigger.enabled = state;
        sCh.m_RightTrigger.enabled = state;
    }

    public bool IsOnWell()
    {
        // Needs a parent transform. Only a WellSnapperHolder on the direct parent counts as being
        // on a well.
        return transform.parent.GetComponent<WellSnapperHolder>() != null;
    }

    public bool IsCharSnapped()
    {
        return m_SnappedCharacter != null;
    }
}
