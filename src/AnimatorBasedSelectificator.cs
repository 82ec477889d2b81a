/*
 * GUI mode sets each CharacterAnimator's main animation to Idle and disables child
 * OptiCharacterAnimators through their selector flag. Game mode re-enables those children.
 */
using UnityEngine;

public class AnimatorBasedSelectificator : SelificatorBase
{
    public override void SetGui()
    {
        this.Run((CharacterAnimator a) => { a.SetMainAnimation("Idle"); });
        this.RunChilds((OptiCharacterAnimator c) => { c.EnableBySelector(false); });
        SetGuiUniversal();
    }

    public override void SetGame()
    {
        this.RunChilds((OptiCharacterAnimator c) => { c.EnableBySelector(true); });
        SetGameUniversal();
    }
}
