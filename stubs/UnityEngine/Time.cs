// Stand-in for Unity's Time (UnityEngine): the clock of the frame loop (EngineLoop). Inside FixedUpdate,
// deltaTime is fixedDeltaTime and time is fixedTime, as in Unity.
namespace UnityEngine
{
  public static class Time
  {
    internal static float s_Time;
    internal static float s_DeltaTime;
    internal static float s_FixedTime;
    internal static float s_RealTime;
    internal static int s_FrameCount;
    internal static bool s_InFixedStep;
    private static float s_FixedDeltaTime = 0.02f;

    public static float time
    {
      get { return s_InFixedStep ? s_FixedTime : s_Time; }
    }

    public static float deltaTime
    {
      get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
    }

    // There is no time scale here, so the unscaled delta is the delta.
    public static float unscaledDeltaTime
    {
      get { return deltaTime; }
    }

    public static float fixedDeltaTime
    {
      get { return s_FixedDeltaTime; }
      set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
    }

    public static float fixedTime
    {
      get { return s_FixedTime; }
    }

    // Follows the loop (one frame's length per frame), so that runs repeat the same way.
    public static float realtimeSinceStartup
    {
      get { return s_RealTime; }
    }

    public static int frameCount
    {
      get { return s_FrameCount; }
    }

    internal static void BeginFrame(float seconds)
    {
      s_FrameCount++;
      s_DeltaTime = seconds;
      s_Time += seconds;
      s_RealTime += seconds;
    }

    internal static void ResetClock()
    {
      s_Time = 0f;
      s_DeltaTime = 0f;
      s_FixedTime = 0f;
      s_RealTime = 0f;
      s_FrameCount = 0;
      s_InFixedStep = false;
      s_FixedDeltaTime = 0.02f;
    }
  }
}
