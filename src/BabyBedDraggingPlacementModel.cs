/// <summary>
/// Runs the standard dragging setup, then tells the owning bed model to stop rocking and
/// straighten; m_Parent must be a BabyBedBehaviourModel or the cast throws.
/// </summary>
public class BabyBedDraggingPlacementModel : StandardDraggingPlacementModel
{
    public override void Construct()
    {
        base.Construct();

        ((BabyBedBehaviourModel)m_Parent).Drag();
    }
}
