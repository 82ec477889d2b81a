/// <summary>
/// Which eye an EyesMarker stands for: left, right, or single.
/// </summary>
public enum EyesMarkerType
{
    Left,
    Right,
    SingleEye
}
