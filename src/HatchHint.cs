/// <summary>
/// StaticHint subtype with no members of its own; StaticHint supplies everything.
/// </summary>
public class HatchHint : StaticHint
{

}
