/// <summary>
/// Attachment state of a clothing mount: off, off while being dragged, or on.
/// </summary>
public enum MountStates
{
    Off,
    OffButDrag,
    On
}
