/*
 * Wets objects placed in this holder and strips bubbles from them. While the wet flag is set,
 * SetWet and SnapSilent switch on each snapped parent's WetEffect, and Release turns its
 * continuous wetting off. Both snap paths also refresh m_SnappedObject, which FixedUpdate reads to
 * remove bubbles.
 */
using UnityEngine;
using System.Collections.Generic;

public class BathtubSH : SnapperHolder
{
    [SerializeField]
    protected bool m_SetWet;

    [SerializeField]
    protected bool m_RemovePutos = true;

    protected Snapper m_SnappedObject;
    protected int m_Time;

    public void SetWet(bool e)
    {
        // Passing false only clears the flag, and effects already turned on stay on.
        m_SetWet = e;
        if (e)
        {
            List<Snapper> snappedSnappers = GetSnappedSnappers();
            for (int i = 0; i < snappedSnappers.Count; i++)
            {
                Snapper snapper = snappedSnappers[i];
                if (snapper != null)
                {
                    snapper.GetParentObject().Run((WetEffect w) =>
                    {
                        w.SetOn(true);
                        w.SetContinuesOn(true);
                    });
                }
            }
        }
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        if (m_SetWet)
        {
            snapper.GetParentObject().Run((WetEffect w) =>
            {
                w.SetOn(true);
                w.SetContinuesOn(true);
            });
        }
        // Re-read after every snap or release, so FixedUpdate works on whatever is still held, or
        // on nothing.
        m_SnappedObject = GetAnySnappedSnapper();
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        snapper.GetParentObject().Run((WetEffect w) => w.SetContinuesOn(false));
        m_SnappedObject = GetAnySnappedSnapper();
    }

    protected void FixedUpdate()
    {
        if (m_SnappedObject != null && m_RemovePutos)
        {
            m_Time ++;

            // The counter spaces removals out to one bubble entity per two FixedUpdate calls.
            if (m_Time % 2 == 0)
            {
                m_SnappedObject.GetParentObject().Run((BubblesEffect e) => e.RemoveSingleBubbleEntityFromTop());
            }
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        m_SnappedObject = null;
    }

}
