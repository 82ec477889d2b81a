// Stand-in for the IronSource ads SDK's IronSourceEvents (global namespace): the SDK's callbacks; none fire here since no ad is shown.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
  public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
  public static event Action onRewardedVideoAdClosedEvent;
}
