/// <summary>
/// Four snap directions for a horse, with Undefined as its own value.
/// </summary>
public enum HorseSnapDirection
{
    Neutral,
    Left,
    Right,
    Undefined
}
