/*
 * When a primitive character is released from a holder, its animator goes back to the animator's
 * own normal animation.
 */
using UnityEngine;

public class PrimitiveCharacterSnapper : CharacterSnapper
{
    public override void OnReleased(SnapperHolder sh)
    {
        base.OnReleased(sh);

        this.Run<PrimitiveCharacterAnimator>((a) =>
        {
            a.SetMainAnimation(a.GetNormalAnimation());
        });
    }
}
