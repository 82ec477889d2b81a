/// <summary>
/// Position component that adds nothing to the shared hub-ordering behaviour of PositionBase.
/// </summary>
public class DynamicPosition : PositionBase
{
}
