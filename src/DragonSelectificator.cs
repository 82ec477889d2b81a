/*
 * Switches the dragon's head animation, alternate body animation and head dragging off in GUI mode
 * and on in game mode, for each Dragon that Run reaches.
 */
using UnityEngine;

public class DragonSelectificator : AnimatorBasedSelectificator
{
    public override void SetGui()
    {
        base.SetGui();
        On(false);
    }

    public override void SetGame()
    {
        base.SetGame();
        On(true);
    }
    protected void On(bool a)
    {
        this.Run<Dragon>((d) => { d.HeadAnimationEnable(a); });
        this.Run<Dragon>((d) => { d.AlternateBodyAnimationEnable(a); });
        this.Run<Dragon>((d) => { d.HeadDragingEnable(a); });
    }
}
