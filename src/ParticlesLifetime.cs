/*
 * Counts down two timers each frame and acts when each reaches zero. The emission timer calls
 * EnableEmission(false) on child ParticleSystem components, and the destruction timer destroys the
 * whole game object.
 */
using UnityEngine;

public class ParticlesLifetime : AdvancedMonoBehaviour
{
    protected float m_Emition;
    protected float m_Destruction;

    public void Set (float emition, float destruction)
    {
        m_Emition = emition;
        m_Destruction = destruction;
    }

    protected void Update ()
    {
        // A timer of zero or less is idle, so Set(0, x) leaves emission running.
        if (m_Emition > 0f)
        {
            m_Emition -= Time.deltaTime;
            if (m_Emition <= 0f)
            {
                RunChilds<ParticleSystem> (p => p.EnableEmission (false));
            }
        }
        if (m_Destruction > 0f)
        {
            m_Destruction -= Time.deltaTime;
            if (m_Destruction <= 0f)
            {
                Destroy (gameObject);
            }
        }
    }
}
