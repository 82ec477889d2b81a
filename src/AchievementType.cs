/// <summary>
/// Kind of an achievement; its value indexes the audio and visual effects of the AchievementManager.
/// </summary>
public enum AchievementType
{
  SimpleAchievement,
  CharacterCreation
}
