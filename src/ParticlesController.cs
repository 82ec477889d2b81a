using UnityEngine;

/// <summary>
/// Switches the emission of the particle systems on this object and below it; switched off instantly,
/// the particles already out are cleared too.
/// </summary>
public class ParticlesController : InteractableObject
{
    protected bool m_Enabled = true;

    public virtual void Enable(bool on, bool instant)
    {
        m_Enabled = on;
        RunChilds<ParticleSystem>(p =>
        {
            ParticleSystem.EmissionModule emission = p.emission;
            emission.enabled = on;
            if (on)
            {
                if (!p.isPlaying)
                    p.Play();
            }
            else if (instant)
            {
                p.Clear();
            }
        });
    }

    public bool IsEnabled()
    {
        return m_Enabled;
    }
}
