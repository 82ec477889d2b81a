/// <summary>
/// Once the standard gravity placement's tweens all finish, tells the owning BabyBedBehaviourModel
/// to start rocking again.
/// </summary>
public class BabyBedRockingPlacementModel : StandardGravityPlacementModel
{
    protected override void AllTweensFinished()
    {
        base.AllTweensFinished();

        ((BabyBedBehaviourModel)m_Parent).Rock();
    }
}
