// Stand-in for Unity's Screen (UnityEngine): the screen size in pixels, set by the host through EngineLoop.
namespace UnityEngine
{
  public static class Screen
  {
    public static int width
    {
      get { return EngineLoop.ScreenWidth; }
    }

    public static int height
    {
      get { return EngineLoop.ScreenHeight; }
    }
  }
}
