/*
 * Doors that drive two two-state animations, and a set of hideable objects, from the open state.
 */
using UnityEngine;

public class TowerDoors : Doors
{
    [SerializeField]
    protected OptiTwoStateAnimationController m_Animation;
    [SerializeField]
    protected OptiTwoStateAnimationController m_Animation2;

    [SerializeField]
    protected HideCandidates m_ShowingObjects;

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        m_Animation.Play(on, silent);
        m_Animation2.Play(on, silent);

        // Silent changes set visibility at once: open shows the objects and closed hides them.
        // Animated changes show them only when closing, and the hidden state then follows from
        // RefreshColliders.
        if (silent)
        {
            m_ShowingObjects?.SetState(on ? HideState.Normal : HideState.NoVisual);
        }
        else
        {
            if(!on)
                m_ShowingObjects?.SetState(HideState.Normal);
        }
    }

    protected override void RefreshColliders()
    {
        base.RefreshColliders();

        // Visibility is resynced to m_On: shown when open, hidden when closed.
        m_ShowingObjects?.SetState(m_On ? HideState.Normal : HideState.NoVisual);
    }
}
