/// <summary>
/// Static behaviour model that maps InputDown to the by-pass placement model.
/// </summary>
public class StandardStaticByPassBehaviourModel : StandardStaticBehaviourModel
{
    public StandardStaticByPassBehaviourModel()
    {
        Add("InputDown", typeof(StandardStaticByPassPlacementModel));
    }
}
