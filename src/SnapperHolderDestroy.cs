/*
 * Holder that consumes snapped objects. Instead of the default placement, it runs a ShrinkDestroy
 * placement toward the given parent with the snapper's offsets, and the callback plays both the
 * snapper's and the holder's effects.
 */
using UnityEngine;

public class SnapperHolderDestroy : SnapperHolder
{
    public override bool SetPlacementOnSnap(Snapper snapper, Transform parent)
    {
        var rotation = snapper.GetRotationOffset(this);
        var position = snapper.GetPositionOffset(this);

        snapper.Run<BehaviourModelBase>((BehaviourModelBase c) =>
        {
            c.CreatePlacementModel("ShrinkDestroy", string.Empty, new StandardMoveShrinkDestroyPlacementModelParams(
                parent, position, rotation, () => {
                    snapper.PlayEffects(this);
                    PlayEffects(snapper);
                }));
        });
        // Reports that this holder has created the placement itself.
        return true;
    }
}
