/// <summary>
/// If a character is still snapped to the drill, switches to "DrillIdle" instead and skips the
/// standard idle setup.
/// </summary>
public class DrillToolIdleGroundPlacementModel : StandardIdlePlacementModel
{
    public override void Construct()
    {
        if (((DrillBehaviourModel)m_Parent).IsCharacterSnapped())
        {
            m_Parent.CreatePlacementModel("DrillIdle", string.Empty);
            return;
        }

        base.Construct();
    }
}
