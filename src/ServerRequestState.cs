/// <summary>
/// Server request status: Initial, Completed or Error, valued 0 to 2.
/// </summary>
public enum ServerRequestState
{
    Initial,
    Completed,
	Error,
}
