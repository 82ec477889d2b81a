/*
 * A clickable flag that switches a set of hide candidates between Normal and NoVisual. While its
 * animation runs, the candidates sit in NoPhysics. The final state is applied when the animation
 * finishes, after the physics bodies under the flag are refreshed. Particles emit only while the
 * flag is off.
 */
using UnityEngine;

public class HiderFlag : ClickAnd2StateAnimation
{
    [SerializeField]
    protected ParticleSystem m_Particles;

    [SerializeField]
    protected HideCandidates m_HideCandidates;

    protected override void OnFinish(bool on)
    {
        // Bodies are refreshed before the final hide state is applied.
        this.RunChilds<PhysicsBody>(b => { b.Refresh(); });
        if (on)
        {
            m_HideCandidates.SetState(HideState.Normal);
        }
        else
        {
            m_HideCandidates.SetState(HideState.NoVisual);
        }
    }

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        ToggleParticleEmission(on);

        if (silent)
        {
            if (on)
            {
                m_HideCandidates.SetState(HideState.Normal);
            }
            else
            {
                m_HideCandidates.SetState(HideState.NoVisual);
            }
        }
        else
        {
            // When the change is animated, NoPhysics is used until OnFinish sets the final state.
            m_HideCandidates.SetState(HideState.NoPhysics);
        }
    }

    public void ToggleParticleEmission(bool on)
    {
        var em = m_Particles.emission;
        // Emission is the inverse of the on state.
        em.enabled = !on;
    }
}
