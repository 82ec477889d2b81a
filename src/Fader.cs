/// <summary>
/// Scene singleton fader; Awake sets alpha to 1 or 0 from m_InitialyVisible and applies it.
/// </summary>
public class Fader : GlobalFader
{
    #region Instance
    public static Fader Instance;

    protected override void Awake()
    {
        InstanceStart(ref Instance);
        m_Alpha = m_InitialyVisible ? 1 : 0;
        SetAlpha(m_Alpha);
    }

    protected override void OnDestroy()
    {
        InstanceStop(ref Instance);
    }
    #endregion
}
