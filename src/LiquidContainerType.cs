/// <summary>
/// Kinds of liquid holder, mouths and three food container sizes, valued 0 to 4.
/// </summary>
public enum LiquidContainerType
{
    Mouth,
    FoodSmallContainer,
    FoodBigContainer,
    FoodSourceContainer,
	AnimalMouth
}
