/// <summary>
/// Which doors of a double door are open.
/// </summary>
public enum ClosetDoubleDoorsState
{
    None,
    Left,
    Right,
    Both
}
