/// <summary>
/// Body by which a character in the selection bar is picked; it answers only while the selector
/// switches it on for its own look-up.
/// </summary>
public class PhysicsSelectionBody : PhysicsSingleCircle
{
    protected void Awake()
    {
        SetOwnEnable(false);
    }
}
