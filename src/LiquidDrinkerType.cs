/// <summary>
/// Who drinks a liquid: a character (Char, 0) or an animal (1).
/// </summary>
public enum LiquidDrinkerType
{
    Char,
    Animal
}
