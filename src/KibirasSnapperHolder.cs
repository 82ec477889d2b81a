/// <summary>
/// Adds SnapNoEffects, which snaps without playing effects; the next PlayEffects call clears the
/// flag.
/// </summary>
public class KibirasSnapperHolder : WaterSnapperHolder
{
    protected bool m_NoEffectsSnap;

    public void SnapNoEffects(Snapper s)
    {
        m_NoEffectsSnap = true;
        Snap(s);
    }

    public override void PlayEffects(Snapper snapper)
    {
        if (!m_NoEffectsSnap)
        {
            base.PlayEffects(snapper);
        }
        m_NoEffectsSnap = false;
    }
}
