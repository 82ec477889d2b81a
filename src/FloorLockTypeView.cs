/// <summary>
/// How a floor lock shows: the normal lock, the lock without a purchase button, or nothing.
/// </summary>
public enum FloorLockTypeView
{
    Normal,
    NoBuy,
    Nothing
}
