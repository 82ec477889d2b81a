/*
 * Extends the character selector with a list of extra Animation components. They play
 * automatically in game mode and on reset, and are stopped in GUI mode. Each override runs the
 * base behaviour first and then toggles the whole list.
 */
using UnityEngine;

public class CharacterAltAnimationsSelectificator : CharacterSelectificator
{
    [SerializeField]
    protected Animation[] m_Animations;

    protected void Animate(bool e)
    {
        foreach(Animation c in m_Animations)
        {
            if (e)
            {
                c.playAutomatically = true;
                c.Play();
            } else
            {
                c.Stop();
                c.playAutomatically = false;
            }
        }
    }

    public override void SetGame()
    {
        base.SetGame();
        Animate(true);
    }

    public override void SetGui()
    {
        base.SetGui();
        Animate(false);
    }

    public override void ResetState()
    {
        base.ResetState();
        Animate(true);
    }
}
