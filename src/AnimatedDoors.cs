using UnityEngine;

/// <summary>
/// Doors opened and closed by a two-state animation, with a sound for each way; the state is saved.
/// </summary>
public class AnimatedDoors : InteractableObject
{
    [SerializeField]
    protected OptiTwoStateAnimationController m_Animation;
    [SerializeField]
    protected SoundType m_OpenSound;
    [SerializeField]
    protected SoundType m_CloseSound;

    protected bool m_On;

    public virtual void SetOn(bool on, bool silent)
    {
        m_On = on;
        if (m_Animation != null)
            m_Animation.Play(on, silent);
        if (!silent)
            SoundManager.Instance.CreateAudio(on ? m_OpenSound : m_CloseSound, 0, false, transform, true);
    }

    public bool IsOn()
    {
        return m_On;
    }

    /// <summary>
    /// Shows the doors in their state again; answers whether they are open.
    /// </summary>
    public virtual bool Refresh(bool silent)
    {
        SetOn(m_On, silent);
        return m_On;
    }

    public override void ResetState()
    {
        base.ResetState();
        SetOn(false, true);
    }

    public override StateMicroSaveData GetState()
    {
        return new BoolMicroSaveData { ValueB = m_On };
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        BoolMicroSaveData b = (BoolMicroSaveData)data;
        SetOn(b.ValueB, true);
    }
}
