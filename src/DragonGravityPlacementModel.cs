/// <summary>
/// A dragon-specific type for the standard gravity placement model that adds no behaviour of its
/// own.
/// </summary>
public class DragonGravityPlacementModel : StandardGravityPlacementModel
{
}
