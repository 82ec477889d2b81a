// Stand-in for the IronSource ads SDK's IronSource entry point (global namespace): no ad network here, so no rewarded video is ever available.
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

  public bool isRewardedVideoAvailable()
  {
    return false;
  }

  // Nothing is loaded, so there is nothing to show and no event follows.
  public void showRewardedVideo(string placementName)
  {
  }
}
