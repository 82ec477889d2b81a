/*
 * Plays four particle systems in two pairs: 1 and 2 from one public method, 3 and 4 from another.
 */
using UnityEngine;

public class LightningWeapon : MonoBehaviour
{
    public ParticleSystem m_PS1;
    public ParticleSystem m_PS2;
    public ParticleSystem m_PS3;
    public ParticleSystem m_PS4;

    public void PlayFirstParticles()
    {
        m_PS1.Play();
        m_PS2.Play();
    }
    public void PlaySecondParticles()
    {
        m_PS3.Play();
        m_PS4.Play();
    }
}
