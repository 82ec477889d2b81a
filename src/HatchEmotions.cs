/// <summary>
/// CharacterEmotions subtype that the hen looks up to play its expressions.
/// </summary>
public class HatchEmotions : CharacterEmotions
{

}
