/// <summary>
/// Two ear states: Idle and Back.
/// </summary>
public enum DragonEarsType
{
    Idle,
    Back
}
