/*
 * Chooses the idle animation of a character after it is mounted or snapped. The state name of an
 * animation snapper holder comes first. Otherwise the idle animation comes from the central
 * behaviour decision.
 */
using UnityEngine;

public class CharacterIdleAfterMountOrSnapPlacementModel : StandardDynamicPlacementModel
{
    public override void Construct()
    {
        base.Construct();
        RefreshActionAnimation();
    }

    public override void RefreshActionAnimation()
    {
        string animation = null;
        this.Run(delegate(Snapper s)
        {
            SnapperHolder sh = s.GetSnapperHolder();
            if (sh is SnapperHolderAnimation)
                animation = ((SnapperHolderAnimation)sh).GetStateName();
        });

        // The decision is asked only when no animation snapper holder supplied a state name.
        if (animation == null)
        {
            this.Run(delegate(BehaviourDecisionBase d)
            {
                animation = d.Get<CentralBehaviourDecisionTypeBase>().GetAnimationForIdle();
            });
        }

        // With no name from either source, the current animation is left alone.
        if (animation != null)
        {
            this.Run(delegate(CharacterAnimator c)
            {
                c.SetMainAnimation(animation);
            });
        }
    }
}
