/// <summary>
/// Uses CharacterEmotionsBase unchanged, passing only the character to its constructor.
/// </summary>
public class CharacterEmotionsGhost : CharacterEmotionsBase
{
    public CharacterEmotionsGhost(CharacterBase c) : base(c) { }
}
