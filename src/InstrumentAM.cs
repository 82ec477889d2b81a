/*
 * A mount that plays a looping tune only while a character sits on it: Init creates the loop and
 * pauses it, mounting unpauses it, switches the character's instrument decision on for this tune,
 * and, when the RegisterManager carries a MusicBandLogic, asks it to sync this instrument;
 * unmounting and ResetState pause the loop again. GetTime and SetTime read and move the loop's
 * playback time, and GetTime reads 0 when there is no loop.
 */
using UnityEngine;

public class InstrumentAM : AnimatingMount
{
    [SerializeField] protected InstrumentMusicType m_MusicType;
    [SerializeField] protected SoundType m_Music;

    protected AudioElement m_Audio;

    protected override void Init()
    {
        base.Init();
        m_Audio = SoundManager.Instance.CreateAudioLoop(m_Music, transform, true);
        m_Audio?.Pause(true);
    }

    public override void OnMountedSilent(CharacterTrigger trigger)
    {
        base.OnMountedSilent(trigger);
        trigger.GetParentCharacter().Run<BehaviourDecisionBase>(d => d.Get<InstrumentDecisionType>().SetOn(true, m_MusicType));
        m_Audio?.Pause(false);
        if (RegisterManager.Instance != null && RegisterManager.Instance.GetComponent<MusicBandLogic>() != null)
            RegisterManager.Instance.GetComponent<MusicBandLogic>().SyncAudio(m_MusicType, this);
    }

    public override void OnUnMounted(CharacterTrigger ct)
    {
        base.OnUnMounted(ct);
        ct.GetParentCharacter().Run<BehaviourDecisionBase>(d => d.Get<InstrumentDecisionType>().SetOn(false, m_MusicType));
        m_Audio?.Pause(true);
    }

    public InstrumentMusicType GetMusicType()
    {
        return m_MusicType;
    }

    public float GetTime()
    {
        return m_Audio != null ? m_Audio.GetTime() : 0f;
    }

    public void SetTime(float time)
    {
        m_Audio?.SetTime(time);
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Audio?.Pause(true);
    }
}
