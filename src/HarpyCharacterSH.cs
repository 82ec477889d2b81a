/*
 * Turns flying on when a harpy is snapped and off when it is released. Unless the harpy is in
 * "IdleAfterMountOrSnap", it then moves through "PostDrag".
 */
using UnityEngine;

public class HarpyCharacterSH : HorseSHA
{
    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        m_Horse.Run<HarpyBehaviuorDecision>(d =>
        {
            d.Get<FlyDecisionType>().SetOn(true);
        });
    }

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);

        // The fly flag is set before the model is created, because HarpyBehaviourModel reads it to
        // pick PostDragFly or PostDragIdle.
        m_Horse.Run<HarpyBehaviuorDecision>(d =>
        {
            d.Get<FlyDecisionType>().SetOn(true);
        });

        m_Horse.Run<HarpyBehaviourModel>(b =>
        {
            if (b.GetCurModelType() != "IdleAfterMountOrSnap")
            {
                // With these parameters HarpyPostDragPlacementModel moves four times slower.
                b.CreatePlacementModel("PostDrag", string.Empty, new DragonPostDragPlacementModelParams());
            }
        });
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        m_Horse.Run<HarpyBehaviuorDecision>(d =>
        {
            d.Get<FlyDecisionType>().SetOn(false);
        });

        m_Horse.Run<HarpyBehaviourModel>(b =>
        {
            if (b.GetCurModelType() != "IdleAfterMountOrSnap")
            {
                b.CreatePlacementModel("PostDrag", string.Empty);
            }
        });
    }
}
