/*
 * Drives a two-state animation from mount events: mounting plays it forward and unmounting plays
 * it back, each time with particles and a sound. After a load, PostLoad sets the animation
 * straight to the state matching IsMounted using a fast play, without any effects.
 */
using UnityEngine;

public class AnimOnArmsUpMount : ArmsUpMount
{
    [SerializeField] protected OptiTwoStateAnimationController m_Anim;
    [SerializeField] protected ParticleSystem m_AnimParticles;
    [SerializeField] protected SoundType m_AnimSound;

    public override void OnMounted(CharacterTrigger t)
    {
        base.OnMounted(t);
        ToggleAnim(true, false);
    }

    public override void OnUnMounted(CharacterTrigger ct)
    {
        base.OnUnMounted(ct);
        ToggleAnim(false, false);
    }

    public void ToggleAnim(bool direction, bool fast)
    {
        m_Anim.Play(direction, fast);

        // A fast toggle changes only the animation state and skips the particles and the sound.
        if (fast)
            return;

        if (m_AnimParticles != null)
        {
            m_AnimParticles.Play();
        }
        SoundManager.Instance.CreateAudio(m_AnimSound, 0, false, transform);
    }

    public override void PostLoad()
    {
        m_Anim.Play(IsMounted(), true);
    }
}
