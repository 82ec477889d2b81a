// Stand-in for Unity Standard Assets' CrossPlatformInputManager (UnityStandardAssets.CrossPlatformInput): the game imports the namespace but calls none of its members.
namespace UnityStandardAssets.CrossPlatformInput
{
  public static class CrossPlatformInputManager
  {
  }
}
