/*
 * Ground idle for a non-flying harpy: after the base refresh, sets the body animation chosen by
 * the central decision, which is Fly, Dancing or Idle.
 */
using UnityEngine;

public class HarpyGroundIdleStandingPlacementModel : CharacterIdleStandingPlacementModel
{
    public override void RefreshActionAnimation()
    {
        base.RefreshActionAnimation();

        CharacterBase ch = this.GetTransform().GetComponent<CharacterBase>();
        string animation = ch.GetComponent<BehaviourDecisionBase>().Get<HarpyCentralBehaviourDecisionType>().GetBodyAnimationForIdle();

        this.Run<HarpyAnimator>((a =>
        {
            a.SetBodyAnimation(animation);
        }));
    }
}
