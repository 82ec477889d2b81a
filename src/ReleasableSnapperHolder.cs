/*
 * Swaps objects: releasing a new matching object over this holder ejects the held one to the
 * ground and snaps the new one in its place. CanSnap accepts only an object that is pressed and
 * has a listed tag or name. It must also not already be this holder's child or parent, and not
 * already be registered with this holder.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ReleasableSnapperHolder : SnapperHolder
{
    public override bool CanSnap(Snapper snapper)
    {
        if (snapper == null)
        {
            return false;
        }

        if (snapper.IsPressed() == false)
        {
            return false;
        }

        if (!Parameters().m_SnapTags.Contains(snapper.tag) && !Parameters().m_SnapNames.Contains(snapper.name))
        {
            return false;
        }

        if (snapper.transform.IsChildOf(transform))
        {
            return false;
        }

        if (transform.parent == snapper.transform)
        {
            return false;
        }

        if (snapper.GetSnapperHolder() == this)
        {
            return false;
        }

        return true;
    }

    public override void Snap(Snapper snapper)
    {
        //release the snapped object, make it be dropped.
        Snapper tempSnap = GetSnappedSnappers()[0];
        if (tempSnap != null)
        {
            ForcedRelease(tempSnap);
        }

        base.Snap(snapper);
    }
}
