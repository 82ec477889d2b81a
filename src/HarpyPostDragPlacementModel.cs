/*
 * Flies the harpy to its post-drag target with the Fly body animation.
 */
using UnityEngine;

public class HarpyPostDragPlacementModelParams : PlacementModelBaseParams
{
}

public class HarpyPostDragPlacementModel : LeviathanPostDragPlacementModel
{
    public override void Construct()
    {
        base.Construct();

        m_Parent.Run<HarpyAnimator>(a =>
        {
            a.SetBodyAnimation("Fly");
        });

        // The time is the planar distance divided by 10, so 5 units take 0.5 s; with
        // DragonPostDragPlacementModelParams the move is four times slower and takes 2 s.
        float time = (Vector2.Distance(this.GetTransform().position, m_Position)) / 10f;
        if (m_Parameters is DragonPostDragPlacementModelParams)
        {
            time *= 4f;
        }

        TweenAdaptive
            .Begin(this.GetTransform())
            .Position(m_Position, time, m_Parent.GetComponent<DynamicPosition>())
            .Go();
    }
}
