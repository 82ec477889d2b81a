/// <summary>
/// A CharacterBase whose moves between GUI and game both do nothing.
/// </summary>
public class CharacterNoGuiBase: CharacterBase
{
    public override void MoveCharacterToGui()
    {
    }

    public override void MoveCharacterToGame()
    {
    }
}
