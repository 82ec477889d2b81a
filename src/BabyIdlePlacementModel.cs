/// <summary>
/// While this idle placement is active, the baby animator plays "Chair" as its main animation;
/// tearing the placement down switches it back to "Idle".
/// </summary>
public class BabyIdlePlacementModel : StandardIdlePlacementModel
{
    public override void Construct()
    {
        base.Construct();

        this.Run<BabyAnimator>((a =>
        {
            a.SetMainAnimation("Chair");
        }));
    }

    public override void Destruct()
    {
        base.Destruct();

        this.Run<BabyAnimator>((a =>
        {
            a.SetMainAnimation("Idle");
        }));
    }
}
