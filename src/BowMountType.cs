public enum BowMountType
{
    None,
    Bow,
    Spear
}
