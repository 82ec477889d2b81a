/*
 * Flower that, when FlowerGrow is called, plays its grow animation with optional particles and a
 * sound, then moves into an optional idle loop.
 */
using UnityEngine;

public class GardenFlower : InteractableObject
{
    [SerializeField]
    protected Animation m_FlowerAnim;
    [SerializeField]
    protected ParticleSystem m_GrowParticles;
    [SerializeField]
    protected SoundType m_GrowSound;
    [SerializeField]
    protected string m_IdleAnimationName;

    public void FlowerGrow()
    {
        m_FlowerAnim.Play();
        // Queued, so the idle starts after the grow clip ends; an empty name skips the idle.
        if (!string.IsNullOrEmpty(m_IdleAnimationName))
        {
            m_FlowerAnim.CrossFadeQueued(m_IdleAnimationName);
        }

        if (m_GrowParticles != null)
        {
            m_GrowParticles.Play();
        }

        SoundManager.Instance.CreateAudio(m_GrowSound, 0.1f, false, transform);
    }

    public override void PostLoad()
    {
        // After loading, the idle clip plays directly, without the grow clip, particles or sound.
        if (!string.IsNullOrEmpty(m_IdleAnimationName))
        {
            m_FlowerAnim.Play(m_IdleAnimationName);
        }
    }
}
