/// <summary>
/// The game's own cross-promotion video as an ad network, shown by CrossPromoteVideo at most once a
/// day.
/// </summary>
public class CrossPromoteAdsServices : AdsServicesBase
{
    protected override void RequestAd()
    {
        RequestFinished(IsVideoAvailable());
    }

    protected bool IsVideoAvailable()
    {
        return CrossPromoteVideo.m_Instance != null && CrossPromoteVideo.m_Instance.IsReady() && CrossPromoteVideo.m_Instance.CanShowAdToday();
    }

    protected override void ShowAd()
    {
        if (!IsVideoAvailable())
        {
            AdFailed();
            return;
        }

        CrossPromoteVideo.m_Instance.SetFinishAction(AdFinished);
        CrossPromoteVideo.m_Instance.Play();
    }

    public override void FixedUpdate()
    {
        if (m_RequestFinished && !m_AdAvailable && IsVideoAvailable())
        {
            RequestFinished(true);
        }
    }
}
