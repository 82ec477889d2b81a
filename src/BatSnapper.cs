/*
 * Changes where a snapper ends up when it snaps. If the holder is a HidingBatHole, the snapper
 * gets a "ShrinkDestroy" placement model built from the holder's position and rotation offsets,
 * and effects for both sides are wrapped in a callback. Any other holder uses the base placement.
 */
using UnityEngine;

public class BatSnapper : PrimitiveCharacterSnapper
{
        protected override void SetPlacementOnSnaped(SnapperHolder snapperHolder, Transform parent)
        {
                // The callback is given to the placement model instead of being called here, so
                // the model decides when the snapper's and the holder's effects play.
                ActionDelegate del = delegate
                {
                        this.PlayEffects(snapperHolder);
                        snapperHolder.PlayEffects(this);
                };

                if (snapperHolder is HidingBatHole)
                {
                        Vector3 rotation = GetRotationOffset(snapperHolder);
                        Vector3 position = GetPositionOffset(snapperHolder);

                        this.Run<BehaviourModelBase>
                        (
                                (BehaviourModelBase c) =>
                                {
                                        c.CreatePlacementModel("ShrinkDestroy", string.Empty, new StandardMoveShrinkDestroyPlacementModelParams(parent, position, rotation, del));
                                }
                        );
                }
                else
                        base.SetPlacementOnSnaped(snapperHolder, parent);
        }
}
