/// <summary>
/// Chooses whether a position tween works in global or local coordinates.
/// </summary>
public enum TweenPositionType
{
    Global,
    Local
}
