/// <summary>
/// A SnapperHolder that adds or changes nothing of its own.
/// </summary>
public class WellSnapperHolder : SnapperHolder
{
}
