/// <summary>
/// Facial expressions; CharacterEmotions uses each value's number to index mouth images.
/// </summary>
public enum ExpressionType
{
    Default,
    Neutral,
    Neutral_NoSound,
    Smile,
    Laugh,
    Wow,
    Open,
    Pleasure,
    Mad,
    Warcry,
    Drink,
    Talk
}
