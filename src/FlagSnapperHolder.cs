/*
 * After the base snap hook runs, sets the snapped object's Flag mount state to On, both on live
 * snaps and on load.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class FlagSnapperHolder : SnapperHolder
{
    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        snapper.Run<Flag>((Flag f) => f.SetMountStateOnSnap(MountStates.On));
    }
}
