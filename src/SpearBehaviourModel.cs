/// <summary>
/// Behaviour model that registers SpearFlyPlacementModel under the name SpearFly.
/// </summary>
public class SpearBehaviourModel : StandardDynamicBehaviourModel
{
	public SpearBehaviourModel()
	{

		Add("SpearFly", typeof(SpearFlyPlacementModel));

	}
}
