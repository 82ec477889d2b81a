using UnityEngine;

/// <summary>
/// Asphalt drill that a character rides: holds the drill's engine loop and its smashing loop, which
/// the character snapper holder runs while a character drills.
/// </summary>
public class GroundDrill : AdvancedMonoBehaviour
{
    protected AudioElement m_DrillAudio;
    protected AudioElement m_DrillSmashLoopAudio;

    protected void Awake()
    {
        m_DrillAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.AsphaltDrill, transform, true);
        m_DrillSmashLoopAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.AsphaltDrillSmashLoop, transform, true);
    }

    public AudioElement GetDrillAudio()
    {
        return m_DrillAudio;
    }

    public AudioElement GetDrillSmashLoopAudio()
    {
        return m_DrillSmashLoopAudio;
    }
}
