/// <summary>
/// Kinds of liquid holder, mouths, three food container sizes and the cauldron, valued 0 to 5.
/// </summary>
public enum LiquidContainerType
{
    Mouth,
    FoodSmallContainer,
    FoodBigContainer,
    FoodSourceContainer,
	AnimalMouth,
	Cauldron
}
