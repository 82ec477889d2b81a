/// <summary>
/// Eye states; CharacterEyes sends each value's number to the animator, so their order matters.
/// </summary>
public enum CharacterEyesState
{
    Auto,
    None,
    Opened,
    Closed,
    Specific1,
    Specific2,
    Mode1,
    Mode2,
    Mode3,
    Mode4,
    Mode5
}
