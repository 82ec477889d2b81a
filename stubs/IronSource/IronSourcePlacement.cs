// Stand-in for the IronSource ads SDK's IronSourcePlacement (global namespace): the placement a reward was given for.
public class IronSourcePlacement
{
}
