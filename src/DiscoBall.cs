/*
 * Tap-toggled disco ball: a short tap flips it on or off, which sets a target speed of 1 or 0.
 * Each frame the current speed moves toward the target, spinning the ball, sliding the particle
 * simulation space and brightening the materials in proportion. Switching on audibly also moves to
 * the next of two looping music tracks and pauses the other.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiscoBall : Simple2StateObjectWithActionDown
{
    [SerializeField]
    protected Transform                  m_Rotator;

    [SerializeField]
    protected ParticleSystem             m_Particles;

    [SerializeField]
    protected Transform                  m_SimulationSpace;
    [SerializeField]
    protected float                      m_RotationSpeed;
    [SerializeField]
    protected float                      m_SimulationSpeed;

    [SerializeField]
    protected MeshRenderer               m_Renderer;
    [SerializeField]
    protected MeshRenderer               m_LightsRenderer;

    [SerializeField]
    protected float                      m_LightsIntensity;

    protected float                      m_Speed;
    protected float                      m_TargetSpeed;
    protected float                      m_DownTime;

    /// <summary>
    /// Filled once per instance. InitMusic returns early when the list already has entries.
    /// </summary>
    protected List<AudioElement>         m_DiscoMusic = new List<AudioElement>();
    protected int                        m_MusicIndex;

    // ---------------------------------------------------------------------------
    protected override void Init()
    {
        InitMusic();
        base.Init();
    }
    // ---------------------------------------------------------------------------
    void InitMusic()
    {
        if (m_DiscoMusic.Count > 0)
        {
            return;
        }

        m_DiscoMusic.Add(SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor2.DiscoBallMusic1, transform));
        m_DiscoMusic.Add(SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor2.DiscoBallMusic2, transform));
    }
    // ---------------------------------------------------------------------------
    public override void ActionDown(Vector3 mousePosition, int index = -1)
    {
        m_Pressed = true;
        m_DownTime = Time.time;
    }
    // ---------------------------------------------------------------------------
    public override void ActionUp(Vector3 mousePosition)
    {
        m_Pressed = false;
        // Only presses shorter than 0.2 seconds toggle. Longer holds do nothing.
        if (Time.time - m_DownTime < 0.2f)
        {
            SetOn(!m_On);
        }
    }
    // ---------------------------------------------------------------------------
    protected override void SetOn(bool on, bool silent = false)
    {
        base.SetOn(on, silent);
        m_TargetSpeed = on ? 1f : 0;
        var fMain = m_Particles.emission;
        // Emission follows m_On as set by the base call.
        fMain.enabled = m_On;
        if (silent)
        {
            // A silent switch sets the colours straight to the end state. While the speed is still
            // ramping, Update writes the ramp value over them.
            SetMaterialColor(m_On ? 1f : 0f);           
        }

        if (silent == false)
        {
            SoundManager.Instance.CreateAudio(on ? MountainSounds.Floor2.DiscoBallOn : MountainSounds.Floor2.DiscoBallOff, 0f, false, transform);
        }

        if (m_DiscoMusic.Count == 0)
        {
            InitMusic();
        }

        // Only an audible switch-on advances the track, cycling 0, 1, 0 with two tracks. The first
        // one after a reset plays track 1.
        if (on && silent == false)
        {
            m_MusicIndex ++;
            if (m_MusicIndex >= m_DiscoMusic.Count)
            {
                m_MusicIndex = 0;
            }
        }

        for(int i = 0 ; i < m_DiscoMusic.Count; i++)
        {
            // All tracks pause when off. When on, only the track at m_MusicIndex plays.
            m_DiscoMusic[i]?.Pause(!on || (m_MusicIndex != i));
        }
    }
    // ---------------------------------------------------------------------------
    void Update()
    {
        // Speed changes by at most 1 per second, so a full spin-up or stop takes one second.
        m_Speed = Mathf.MoveTowards(m_Speed, m_TargetSpeed, Time.deltaTime);

        // Below this threshold nothing is written, so a stopped ball makes no transform or
        // material updates.
        if (m_Speed > 0.0001f)
        {
            Vector3 f = m_Rotator.localEulerAngles;
            f.y += Time.deltaTime * m_RotationSpeed * m_Speed;
            m_Rotator.localEulerAngles = f;

            f = m_SimulationSpace.localPosition;
            f.x -= Time.deltaTime * m_Speed * m_SimulationSpeed;
            m_SimulationSpace.localPosition = f;

            SetMaterialColor(m_Speed);
        }
    }
    // ---------------------------------------------------------------------------
    protected void SetMaterialColor(float f)
    {
        // The body grey runs from 0.85 when off to 1.0 at full speed. At f = 0.5 it is 0.925.
        float fLight = 0.85f + f * 0.15f;
        // Setting sharedMaterial changes the material asset itself, so every renderer sharing it
        // changes too.
        m_Renderer.sharedMaterial.color = new Color(fLight, fLight, fLight, 1f);

        fLight = f * m_LightsIntensity;
        m_LightsRenderer.sharedMaterial.color = new Color(1f, 1f, 1f, fLight);
        // The lights renderer is hidden once its alpha is at or below 0.01.
        m_LightsRenderer.enabled = fLight > 0.01f;
    }
    // ---------------------------------------------------------------------------
    public override void ResetState()
    {
        base.ResetState();
        // Stops instantly with no ramp and restarts the track cycle.
        m_TargetSpeed = m_Speed = 0f;
        m_MusicIndex = 0;
    }
}
