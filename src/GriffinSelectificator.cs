/*
 * Turns the griffin's alt body animation and hair animation off in GUI mode. It turns them back on
 * in game mode and on reset.
 */
using UnityEngine;

public class GriffinSelectificator : AnimatorBasedSelectificator
{
    [SerializeField]
    protected Animation m_AltAnimation;

    [SerializeField]
    protected Animation m_Hairs;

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
        m_AltAnimation.enabled = a;
        m_Hairs.enabled = a;
    }

    public override void ResetState()
    {
        base.ResetState();
        On(true);
    }
}
