/// <summary>
/// A CharacterBase subtype that adds no members of its own.
/// </summary>
public class Horse : CharacterBase
{
}
