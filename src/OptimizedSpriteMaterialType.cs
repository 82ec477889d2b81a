/// <summary>
/// Optimized sprite material variants, DefaultSprite, SkirtSprite and ClothesTraf2, valued 0 to 2.
/// </summary>
public enum OptimizedSpriteMaterialType
{
    DefaultSprite,
    SkirtSprite,
    ClothesTraf2
}
