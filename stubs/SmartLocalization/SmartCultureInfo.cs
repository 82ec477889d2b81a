// Stand-in for Smart Localization's SmartCultureInfo (SmartLocalization): the game imports the namespace but uses none of its members; its own LanguageManager does the translating.
namespace SmartLocalization
{
  public class SmartCultureInfo
  {
  }
}
