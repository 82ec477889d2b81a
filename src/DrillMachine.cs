/*
 * Drill that digs into the secret room while held down. Snapping an object or pressing starts the
 * spin animation and the engine loop, and releasing returns to idle unless something is still
 * snapped. On every frame of a press, RefreshDrill decides whether drilling is active, and only
 * then does ActionStay call m_SecretRoom.Drill. SetDrill switches the three looping sounds and the
 * particle emission when the drilling state flips.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrillMachine : SnapperHolderAnimation
{
    [SerializeField]
    protected DiamondsSecretRoom m_SecretRoom;
    [SerializeField]
    protected Animation m_Animation;
    [SerializeField]
    protected List<ParticleSystem> m_Particles = new List<ParticleSystem>();
    [SerializeField]
    protected WheelBarrowBehaviourModel m_Behaviour;
    [SerializeField]
    protected CrystalsIC m_Creator;
    [SerializeField]
    protected PhysicsBody m_FallPlace;

    private const string m_DrillEngine = "DrillMachine_Engine";
    private const string m_DrillSpin = "DrillMachine_Drill";
    private const string m_DrillIdle = "DrillMachine_Idle";

    private bool m_Drilling;

    /// <summary>
    /// Looping sounds created once in Init; the calls below use ?. so a missing loop is simply
    /// skipped.
    /// </summary>
    private AudioElement m_EngineAudio;
    private AudioElement m_EngineIntenseAudio;
    private AudioElement m_DrillRockAudio;

    protected override void Init()
    {
        base.Init();
        m_EngineAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.DrillEngine, transform, true, new Volume(0.7f));
        m_DrillRockAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.DrillRocks, transform, true);
        m_EngineIntenseAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.DrillEngineIntense, transform, true);
    }

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);
        m_Animation.CrossFade(m_DrillSpin, 1.0f);
        m_EngineAudio?.Pause(false);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        m_Animation.CrossFade(m_DrillIdle, 1.0f);
        m_EngineAudio?.Pause(true);
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_Animation.CrossFade(m_DrillSpin, 1.0f);
        m_EngineAudio?.Pause(false);
        RefreshDrill();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        RefreshDrill();
        // When released with an object still snapped, the drill keeps spinning and the engine loop
        // stays on.
        if (GetAnySnappedSnapper() != null)
        {            
            m_Animation.CrossFade(m_DrillSpin, 1.0f);
        }
        else
        {
            m_Animation.CrossFade(m_DrillIdle, 1.0f);
            m_EngineAudio?.Pause(true);
        }
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        RefreshDrill();
        if (m_Drilling)
        {
            m_SecretRoom.Drill();
        }
    }

    protected void SetDrill(bool drill)
    {
        // Acts only on a change, so the per-frame RefreshDrill calls do not restart sounds or
        // particles.
        if (m_Drilling != drill)
        {
            m_DrillRockAudio?.Pause(m_Drilling );
            m_EngineAudio?.Pause(!m_Drilling);
            m_EngineIntenseAudio?.Pause(m_Drilling);
            m_Drilling = drill;
            
            m_Particles.ForEach(x => x.EnableEmission(drill));
        }
    }

    public void RefreshDrill()
    {
        // Drilling needs a held press, a secret room not yet on, and the behaviour model's
        // animation past 0.8; for example, a press at position 0.5 spins the drill but does not
        // dig.
        SetDrill(m_Pressed && !m_SecretRoom.IsOn() && m_Behaviour.GetCurAnimationPosition() > 0.8f);
    }

    public override void ResetState()
    {
        base.ResetState();
        SetDrill(false);
    }
}
