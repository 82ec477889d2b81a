/*
 * Animates a gate while the pointer is held, moving a normalized animation offset between 0 and 1
 * in the current direction and playing the animator state at that offset. ActionStay, and a
 * 25-frame coroutine after a quick tap, both step the offset through ProcessAnimation. When either
 * end is reached, the direction flips, motion stops until the next press, and an end sound and
 * particles play. Offset and direction live in the save-data object that GetState returns and
 * ApplyState replaces. The looping sound created in Init is unpaused on press and paused when
 * motion stops.
 */
using UnityEngine;
using System.Collections;

public class CastleGate : InteractableObject
{
    [SerializeField]
    protected Animator m_Animator;
    [SerializeField]
    protected SoundType m_AnimationLoopSound;
    [SerializeField]
    protected SoundType m_AnimationEndSound;

    [SerializeField]
    protected float m_AnimationSpeed;

    [SerializeField]
    protected string m_AnimationStateName;

    [SerializeField]
    protected GameObject m_ParticlesLow;
    [SerializeField]
    protected GameObject m_ParticlesHigh;

    protected bool m_Stopped;
    protected AudioElement m_Audio;
    protected CastleGateMicroSaveData m_Values = new CastleGateMicroSaveData();
    protected Animator m_AnimatorValue;
    protected ParticleSystem[] m_PartL;
    protected ParticleSystem[] m_PartH;
    protected Coroutine m_Coroutine;

    protected float m_PressedTime;


    protected override void Init()
    {
        base.Init();
        // A direction of 0 means none has been stored yet, so the gate starts moving toward offset
        // 1.
        if (m_Values.Dir == 0) // initial direction
        {
            m_Values.Dir = 1;
        }

        m_Stopped = false;
        if (m_ParticlesLow != null)
        {
            m_PartL = m_ParticlesLow.GetComponentsInChildren<ParticleSystem>();
        }
        if (m_ParticlesHigh != null)
        {
            m_PartH = m_ParticlesHigh.GetComponentsInChildren<ParticleSystem>();
        }
        // The loop is created once here, and every later Pause call depends on it, so Init must
        // run before any input or reset.
        m_Audio = SoundManager.Instance.CreateAudioLoop(m_AnimationLoopSound, transform, true);
    }

    protected void OnEnable()
    {
        // restore animation state on enter scene
        if (m_Animator != null && m_Animator.isActiveAndEnabled)
        {
            // Jumps to the saved normalized time so the gate shows where it was left; ApplyState
            // calls this after loading values.
            m_Animator.Play(m_AnimationStateName, 0, m_Values.Offset);
        }
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        // Read by EndAnimation to tell a tap from a hold.
        m_PressedTime = Time.time;
        // A running tap coroutine is stopped so it does not step the offset alongside ActionStay.
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }
        StartAnimation();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        EndAnimation();
    }

    /// <summary>
    /// At speed 1 and 60 fps, the 25 steps move the offset by about 25/60, roughly 0.42.
    /// </summary>
    IEnumerator CoroutineAnimation()
    {
        // play animation N frames after mouse up
        for(int i = 0; i < 25; i++)
        {
            ProcessAnimation(-1);
            yield return null; // wait next frame
        }

        if(!m_Pressed)
        {
            m_Audio.Pause(true);
        }
        m_Coroutine = null;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        ProcessAnimation(-1);
        base.ActionStay(mousePosition);
    }

    /// <summary>
    /// AnimationEnd has already flipped Dir, so a new press moves the gate back the other way.
    /// </summary>
    void StartAnimation()
    {
        m_Stopped = false;
        m_Audio.Pause(false);
    }

    void EndAnimation()
    {
        // A release under 0.5 s counts as a tap and restarts the coroutine, so each tap gets the
        // full 25 frames.
        if(Time.time - m_PressedTime < 0.5f)
        {
            if (m_Coroutine == null)
            {
                m_Coroutine = StartCoroutine(CoroutineAnimation());
            }
            else
            {
                StopCoroutine(m_Coroutine);
                m_Coroutine = StartCoroutine(CoroutineAnimation());
            }
        }
        else
        {
            m_Audio.Pause(true);
        }
    }

    protected virtual void ProcessAnimation(float value = -1)
    {
        if (m_Stopped)
        {
            m_Audio.Pause(true);
            return;
        }
        // A value of 0 or more sets the offset directly, while the default of -1 steps it: Dir 1,
        // speed 0.5 and deltaTime 0.02 add 0.01.
        m_Values.Offset = value >= 0 ? value : m_Values.Offset + m_Values.Dir * m_AnimationSpeed * Time.deltaTime;
        m_Values.Offset = Mathf.Clamp01(m_Values.Offset);
        // After Clamp01, any overshoot lands exactly on 0 or 1, so this check catches it.
        if (m_Values.Offset >= 1.0f || m_Values.Offset <= 0.0f)
        {
            AnimationEnd();
        }
        // Still runs after AnimationEnd, so the clamped end frame is shown.
        m_Animator.Play(m_AnimationStateName, 0, m_Values.Offset);
    }

    protected virtual void AnimationEnd()
    {
        // clamp to exclude corner cases
        m_Values.Offset = Mathf.Clamp(m_Values.Offset, 0, 0.999f);
        // From now until StartAnimation, every ProcessAnimation call only pauses the audio.
        m_Values.Dir *= -1;
        m_Stopped = true;
        PlayEffects();
    }

    protected virtual void PlayEffects()
    {
        SoundManager.Instance.CreateAudio(m_AnimationEndSound.m_SoundEnum, 0, false, transform);
        // Dir has already been flipped, so Dir 1 means the gate just reached 0 and the low
        // particles play.
        PlayParticles(m_Values.Dir == 1 ? m_PartL : m_PartH);
    }

    protected void PlayParticles(ParticleSystem[] m_PList)
    {
        if (m_PList == null)
        {
            return;
        }
        // play particles from input list
        foreach (ParticleSystem ps in m_PList)
        {
            ps.Play();
        }
    }

    public override StateMicroSaveData GetState()
    {
        return m_Values;
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Audio.Pause(true);
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        CastleGateMicroSaveData val = (CastleGateMicroSaveData)data;
        // GetState hands out this same object, so later ProcessAnimation steps write into the
        // restored data.
        m_Values = val;
        OnEnable();
    }
}
