// Stand-in for Unity's SystemLanguage (UnityEngine): the device language (members the game names).
namespace UnityEngine
{
  public enum SystemLanguage
  {
    Arabic = 1,
    English = 10,
    French = 14,
    German = 15,
    Italian = 21,
    Portuguese = 28,
    Russian = 30,
    Spanish = 34,
    Unknown = 42
  }
}
