/// <summary>
/// Kidoz rewarded video. The Kidoz SDK is not part of this build, so a request finishes with no ad.
/// </summary>
public class KidozAdsServices : AdsServicesBase
{
    protected override void RequestAd()
    {
        RequestFinished(false);
    }

    protected override void ShowAd()
    {
        AdFailed();
    }
}
