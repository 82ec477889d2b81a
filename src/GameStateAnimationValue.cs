/// <summary>
/// How a screen comes in when its game state starts: animated as at the start of the game,
/// animated as when coming back to it, or shown at once.
/// </summary>
public enum GameStateAnimationValue
{
  StartInAnimation,
  BackInAnimation,
  StaticOn
}
