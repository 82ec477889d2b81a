/// <summary>
/// A Character whose empty Init override means base Init is not called.
/// </summary>
public class CharacterHarpy: Character
{
    protected override void Init()
    {

    }
}
