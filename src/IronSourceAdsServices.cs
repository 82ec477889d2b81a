/// <summary>
/// Rewarded video through IronSource, which loads its videos by itself: the request is finished as
/// soon as the agent answers whether a video is available.
/// </summary>
public class IronSourceAdsServices : AdsServicesBase
{
    protected const string PLACEMENT = "DefaultRewardedVideo";
    protected bool m_Rewarded;

    public override void Init()
    {
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewarded;
        IronSourceEvents.onRewardedVideoAdClosedEvent += OnClosed;
        base.Init();
    }

    protected override void RequestAd()
    {
        RequestFinished(IronSource.Agent.isRewardedVideoAvailable());
    }

    protected override void ShowAd()
    {
        m_Rewarded = false;
        IronSource.Agent.showRewardedVideo(PLACEMENT);
    }

    protected void OnRewarded(IronSourcePlacement placement)
    {
        m_Rewarded = true;
        AdFinished();
    }

    protected void OnClosed()
    {
        if (!m_Rewarded)
        {
            AdFailed();
        }
    }

    public override void FixedUpdate()
    {
        // A video that becomes available later turns a finished empty request into a ready one.
        if (m_RequestFinished && !m_AdAvailable && IronSource.Agent.isRewardedVideoAvailable())
        {
            RequestFinished(true);
        }
    }
}
