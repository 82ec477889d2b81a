/*
 * Plays the central behaviour decision's idle animation when the placement model is built or
 * refreshed.
 */
using UnityEngine;

public class CharacterIdleStandingPlacementModel : StandardIdlePlacementModel
{
    public override void Construct()
    {
        base.Construct();
        RefreshActionAnimation();
    }

    public override void RefreshActionAnimation()
    {
        this.Run(delegate(BehaviourDecisionBase d)
        {
            string animation = d.Get<CentralBehaviourDecisionTypeBase>().GetAnimationForIdle();
            // The call is nested, so the animation is set only when both components exist.
            this.Run(delegate(CharacterAnimator c)
            {
                c.SetMainAnimation(animation);
            });
        });
    }
}
