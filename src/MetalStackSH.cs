/// <summary>
/// Keeps m_InMiddle true while a snapper is snapped silently, and sets it false after a release or
/// a reset, each time after the base call.
/// </summary>
public class MetalStackSH : MetalSnapperHolder
{
    public bool m_InMiddle;

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        m_InMiddle = true;
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        m_InMiddle = false;
    }

    public override void ResetState()
    {
        base.ResetState();
        m_InMiddle = false;
    }
}
