/// <summary>
/// Registers ObjectDropPlacementModel under the "Drop" type, so requesting a drop starts the arcing
/// fall to a landing spot.
/// </summary>
public class DiamondBehaviourModel : StandardDynamicBehaviourModel
{
    public DiamondBehaviourModel()
    {
        this.Add("Drop", typeof(ObjectDropPlacementModel));
    }
}
