// Stand-in for the IronSource ads SDK's IronSourceEvents (global namespace): the SDK's callbacks; they fire only for a video that test code made available.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
  public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
  public static event Action onRewardedVideoAdClosedEvent;

  // A video closed, rewarded first when watched to its end.
  internal static void VideoWatched(IronSourcePlacement placement, bool toEnd)
  {
    if (toEnd)
      onRewardedVideoAdRewardedEvent?.Invoke(placement);
    onRewardedVideoAdClosedEvent?.Invoke();
  }
}
