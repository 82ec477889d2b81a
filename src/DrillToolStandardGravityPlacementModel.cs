/// <summary>
/// After a drag, a drill that still has a character snapped goes to "DrillGravity" instead; only an
/// empty drill runs the standard gravity fall.
/// </summary>
public class DrillToolStandardGravityPlacementModel : StandardGravityPlacementModel
{
    public override void Construct()
    {
        if (((DrillBehaviourModel)m_Parent).IsCharacterSnapped())
        {
            m_Parent.CreatePlacementModel("DrillGravity", string.Empty);
            return;
        }
                
        base.Construct();
    }
}
