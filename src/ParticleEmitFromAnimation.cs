using UnityEngine;

/// <summary>
/// Emits a burst from the particle system at index nr, using the count at the same index in
/// m_EmitCount. Indices past the end are ignored.
/// </summary>
public class ParticleEmitFromAnimation : MonoBehaviour
{
    [SerializeField]
    protected ParticleSystem[] m_Particles;
    [SerializeField]
    protected int[] m_EmitCount;
    
    public void EmitParticle(int nr)
    {
        if (nr >= m_Particles.Length)
        {
            return;
        }

        m_Particles[nr].Emit(m_EmitCount[nr]);
    }
}
