/// <summary>
/// Stage of a game state's process.
/// </summary>
public enum GameStateProcessType
{
  None
}
