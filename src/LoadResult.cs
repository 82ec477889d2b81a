/// <summary>
/// Outcome of loading stored JSON: loaded, file absent, or failure, valued 0 to 2.
/// </summary>
public enum LoadResult
{
    JsonLoaded, JsonNotExist, Error
}
