// Stand-in for Unity's KeyCode (UnityEngine): keyboard keys (members the game names).
namespace UnityEngine
{
  public enum KeyCode
  {
    None = 0,
    Escape = 27
  }
}
