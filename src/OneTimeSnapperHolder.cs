/*
 * Snapper holder that stops accepting snappers once one is released, or when it loads with no
 * snapped snappers.
 */
using UnityEngine;

public class OneTimeSnapperHolder : SnapperHolder
{
    /// <summary>
    /// Set and never cleared in this class, so once set the holder stays closed.
    /// </summary>
    private bool m_Disabled;

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        m_Disabled = true;
    }

    public override bool CanSnap(Snapper snapper)
    {
        if (m_Disabled) return false;
        return base.CanSnap(snapper);
    }

    public override void PostLoad()
    {
        base.PostLoad();

        if (GetSnappedSnappers().Count <= 0)
        {
            m_Disabled = true;
        }
    }
}
