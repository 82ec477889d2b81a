/*
 * A snap holder that holds its character either standing or crouched. Standing plays Idle and
 * keeps the snap transforms at full height. Crouched plays this holder's state animation and
 * squashes their y scale to 0.9, either at once or with a 0.35 second tween.
 */
using UnityEngine;

public class HiddenBushSnapperHolderAnimation : SnapperHolderAnimation
{
    /// <summary>
    /// Kept so that characters snapped later take on the current pose.
    /// </summary>
    protected bool m_Stand;

    public void SetStand(bool a, bool silent)
    {
        m_Stand = a;

        var snapper = GetAnySnappedSnapper();
        if (snapper != null)
        {
            snapper.GetParentObject().RunChilds<CharacterAnimator>((an) => {
                // GetStateName supplies the hidden pose's animation name.
                an.SetMainAnimation(a ? "Idle" : GetStateName());
            });
        }

        var s = new Vector3(1, a ? 1 : 0.9F, 1);
        if (silent)
        {
            foreach (var t in m_SnapTransforms)
            {
                t.localScale = s;
            }
        }
        else
        {
            foreach (var t in m_SnapTransforms)
            {
                TweenAdaptive.Begin(t).LocalScale(s, 0.35F, true).Go();
            }
        }
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        // A character snapped at any time is put straight into the holder's current pose without a
        // tween.
        SetStand(m_Stand, true);
    }
}
