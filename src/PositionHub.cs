/// <summary>
/// Component holding a dirty flag that positions set and other code can read or clear.
/// </summary>
public class PositionHub : AdvancedMonoBehaviour
{
    protected bool m_Dirty;

    public void SetDirty()
    {
        m_Dirty = true;
    }

    public void ResetDirty()
    {
        m_Dirty = false;
    }

    public bool IsDirty()
    {
        return m_Dirty;
    }
}
