/// <summary>
/// Request and watching states: initial, request progress and outcome, then watching and its
/// outcome.
/// </summary>
public enum RequestResult
{
    Initial, RequestInProgress, RequestCompleted, RequestFailed, Watching, WatchingCompleted, WatchingFailed
}
