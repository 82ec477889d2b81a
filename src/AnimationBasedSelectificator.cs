/*
 * Switches legacy Animation playback by mode. GUI mode stops and disables it, and game mode
 * re-enables it and starts it playing. In both cases the base class's universal handler runs
 * afterwards.
 */
using UnityEngine;

public class AnimationBasedSelectificator : SelificatorBase
{
    [SerializeField]
    protected Animation m_Animation;

    public override void SetGui()
    {
        if (m_Animation != null)
        {
            m_Animation.playAutomatically = false;
            m_Animation.Stop();
            m_Animation.enabled = false;
        } else
        {
            // With no Animation assigned in the inspector, the same treatment is applied through
            // Run to the Animation components it reaches.
            this.Run((Animation a) => { a.playAutomatically = false; a.Stop(); a.enabled = false; });
        }
        SetGuiUniversal();
    }

    public override void SetGame()
    {
        if (m_Animation != null)
        {
            m_Animation.enabled = true;
            m_Animation.playAutomatically = true;
            m_Animation.Play();
        } else
        {
            this.Run((Animation a) => { a.enabled = true; a.playAutomatically = true; a.Play(); });
        }
        SetGameUniversal();
    }
}
