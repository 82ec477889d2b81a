/// <summary>
/// Lawn mower control states, Idle through PressedLawnMoving, valued 0 to 2.
/// </summary>
public enum LawnMowerState
{
    Idle,
    Pressed,
    PressedLawnMoving
}
