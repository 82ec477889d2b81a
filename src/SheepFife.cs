/// <summary>
/// Instrument that sets a RandomTime audio parameter at init and again on reset.
/// </summary>
public class SheepFife : InstrumentAM
{
    protected override void Init()
    {
        base.Init();
        m_Audio.SetParameter(new RandomTime(true));
    }
    public override void ResetState()
    {
        base.ResetState();
        m_Audio.SetParameter(new RandomTime(true));
    }
}
