/*
 * Holder for a bucket a character stands in. When the bucket's direct parent has a
 * WellSnapperHolder, snapping a character drops the two-hand and left-leg items it carries and
 * turns off its hand pickup triggers. Releasing the character turns the triggers back on.
 */
using UnityEngine;

public class BucketCharSnapper : SnapperHolderAnimation
{
    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        if (IsOnWell())
        {
            ClearSittingCharacter();
            EnableItemPicking(false);
        }
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        if (IsOnWell())
        {
            EnableItemPicking(true, snapper);
        }
    }

    public void ClearSittingCharacter()
    {
        // Assumes at least one snapped object and treats the first one as the sitting character.
        GameObject chara = GetSnappedSnappers()[0].gameObject;
        if (chara != null)
        {
            CharacterScelet current_ch = chara.GetComponent<CharacterScelet>();
            if (current_ch != null)
            {
                // If holding two hands
                Mount m1 = current_ch.m_RightTrigger.GetMounted();
                if (m1 != null && m1.Parameters().m_Type == MountType.BothHands)
                {
                    current_ch.m_RightTrigger.UnMountForcedAll();
                }
                // If holding two hands
                Mount m2 = current_ch.m_LeftTrigger.GetMounted();
                if (m2 != null && m2.Parameters().m_Type == MountType.BothHands)
                {
                    current_ch.m_LeftTrigger.UnMountForcedAll();
                }
                // If holding something on left leg
                Mount m3 = current_ch.m_LeftLegTrigger.GetMounted();
                if (m3 != null && m3.Parameters().m_Type == MountType.LeftLeg)
                {
                    current_ch.m_LeftLegTrigger.UnMountForcedAll();
                }
            }
        }
    }

    public void EnableItemPicking(bool state, Snapper snapper = null)
    {
        // With no snapper given, this falls back to m_SnappedCharacter, which is the path
        // SnapSilent takes. Release passes the released snapper, so the character leaving is the
        // one whose triggers are re-enabled.
        var sCh = (snapper == null ? (Component)m_SnappedCharacter : snapper).GetComponent<CharacterScelet>();
        sCh.m_LeftTrigger.RunChilds<PhysicsBody>(b => b.EnableBy(state, GetHashCode().ToString()));
        sCh.m_RightTrigger.RunChilds<PhysicsBody>(b => b.EnableBy(state, GetHashCode().ToString()));

        // Arm layer weights are zeroed only when disabling. Enabling leaves them as they are.
        if (!state)
        {
            sCh.Run<CharacterAnimator>(a =>
            {
                a.AddSecondAnimation("LeftArm", 0f);
                a.AddSecondAnimation("RightArm", 0f);
            });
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
