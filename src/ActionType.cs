/// <summary>
/// The moments of a touch on an object at which extra events can run.
/// </summary>
public enum ActionType
{
    Down,
    Up
}
