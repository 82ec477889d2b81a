/*
 * Snapper holder that swaps out an occupant when it is full. It picks a slot by the current frame,
 * force-unmounts whatever sits there beside the incoming object, and then snaps the newcomer.
 */
using UnityEngine;

public class ExchangableSnepperHolder : SnapperHolder
{
    public override int GetFreeSpotIndex(Snapper snapper = null)
    {
        int index = base.GetFreeSpotIndex(snapper);
        if (index == -1)
        {
            var list = GetSnappedSnappers();
            if (list.Count > 0)
            {
                // Frame modulo slot count picks an occupied slot. For example, frame 7 with 3
                // slots gives index 1.
                index = AdvancedTime.Instance.GetFrame() % list.Count;
            }
        }
        return index;
    }

    public override void Snap(Snapper snapper)
    {
        int index = GetFreeSpotIndex(snapper);
        Snapper toSnapper = GetSnappedSnappers()[index];
        if (toSnapper != null)
        {
            this.Release(toSnapper);

            // The ejected object lands at the incoming object's x, at the holder's base height
            // plus its ObjectBottom y offset, nudged 0.01 lower.
            ObjectBase obj = GetParentObject();
            Vector3 pos = snapper.GetParentObject().transform.position;
            pos.y = obj.transform.position.y;
            obj.Run<ObjectBottom>((ObjectBottom b) => pos.y += b.GetOffset().y);
            pos.y -= 0.01f;
            toSnapper.Run<BehaviourModelBase>((BehaviourModelBase b) =>
                {
                    b.UnLockForced();
                    b.CreatePlacementModel("UnMountForced", string.Empty, new StandardForcedUnmountPlacementModelParams(pos));
                });
        }

        // base.Snap calls GetFreeSpotIndex again through this override, so the slot is chosen
        // afresh after the release.
        base.Snap(snapper);
    }
}
