/// <summary>
/// Kinds of mouth that can eat a food element (see FoodParameters.m_TypeCanBeEaten).
/// </summary>
public enum FoodMouthType
{
    Default
}
