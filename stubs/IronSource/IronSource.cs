// Stand-in for the IronSource ads SDK's IronSource entry point (global namespace): no ad network here, so no rewarded video is
// available, unless test code sets TestVideoAvailable; such a video is then watched to its end at once, or closed before it
// when test code sets TestVideoClosedEarly.
public class IronSource
{
  private static IronSource s_Agent;

  public static IronSource Agent
  {
    get
    {
      if (s_Agent == null)
      {
        s_Agent = new IronSource();
      }
      return s_Agent;
    }
  }

  // For test code only; the game never writes to them.
  public static bool TestVideoAvailable;
  public static bool TestVideoClosedEarly;

  public bool isRewardedVideoAvailable()
  {
    return TestVideoAvailable;
  }

  // With nothing loaded there is nothing to show and no event follows.
  public void showRewardedVideo(string placementName)
  {
    if (TestVideoAvailable)
    {
      IronSourceEvents.VideoWatched(new IronSourcePlacement(), !TestVideoClosedEarly);
    }
  }
}
