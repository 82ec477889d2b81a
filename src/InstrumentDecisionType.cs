/// <summary>
/// Instrument flag together with the music type it plays. Every SetOn also switches the central
/// type on, which re-registers or unregisters band music from the current instrument flag, and then
/// refreshes the current action animation. RefreshIfItsOn cycles the flag off and on to redo this
/// with the stored music type.
/// </summary>
public class InstrumentDecisionType : BoolDecisionType
{
    protected InstrumentMusicType m_MusicType;

    public void SetOn(bool e, InstrumentMusicType musicType)
    {
        // The music type is stored before SetOn so the central registration reads the new value.
        m_MusicType = musicType;
        SetOn(e);
    }

    public override void SetOn(bool e)
    {
        base.SetOn(e);

        CentralBehaviourDecisionTypeBase central = m_Parent.Get<CentralBehaviourDecisionTypeBase>();
        if (central != null)
        {
            // With the instrument on, this registers the character with the band; with it off, it
            // unregisters.
            central.SetOn(true);
        }

        m_Parent.Run<BehaviourModelBase>(b =>
        {
            if (b.GetCurModel() != null)
            {
                b.GetCurModel().RefreshActionAnimation();
            }
        });
    }

    public void RefreshIfItsOn()
    {
        if (IsOn())
        {
            SetOn(false);
            SetOn(true);
        }
    }

    public InstrumentMusicType GetMusicType()
    {
        return m_MusicType;
    }
}
