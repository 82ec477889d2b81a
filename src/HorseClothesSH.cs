/// <summary>
/// SnapperHolder subtype with no added behaviour, giving clothing holders a distinct type.
/// </summary>
public class HorseClothesSH : SnapperHolder
{
}
