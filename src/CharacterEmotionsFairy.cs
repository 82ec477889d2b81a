/// <summary>
/// Uses CharacterEmotionsBase unchanged, passing only the character to its constructor.
/// </summary>
public class CharacterEmotionsFairy : CharacterEmotionsBase
{
    public CharacterEmotionsFairy(CharacterBase c) : base(c) { }
}
