/*
 * While the harpy is dragged, refreshing the action animation also sets the body animation from
 * the central decision: Fly when flying and Idle otherwise.
 */
using UnityEngine;

public class HarpyCharacterDraggingPlacementModel : InputCharacterDraggingPlacementModel
{
    public override void RefreshActionAnimation()
    {
        base.RefreshActionAnimation();

        this.Run<BehaviourDecisionBase>((d =>
        {
            var animation = d.Get<HarpyCentralBehaviourDecisionType>().GetBodyAnimationForDrag();
            this.Run<HarpyAnimator>((c =>
            {
                c.SetBodyAnimation(animation);
            }));
        }));
    }
}
