/// <summary>
/// Uses CharacterEmotionsBase unchanged, passing only the character to its constructor.
/// </summary>
public class CharacterEmotionsEggCreatures : CharacterEmotionsBase
{
    public CharacterEmotionsEggCreatures(CharacterBase c) : base(c) { }
}
