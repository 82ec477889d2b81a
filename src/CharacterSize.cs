/// <summary>
/// Character sizes; only Normal is defined.
/// </summary>
public enum CharacterSize
{
    Normal
}
