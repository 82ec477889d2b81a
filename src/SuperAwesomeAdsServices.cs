/// <summary>
/// SuperAwesome rewarded video. The SuperAwesome SDK is not part of this build, so a request
/// finishes with no ad.
/// </summary>
public class SuperAwesomeAdsServices : AdsServicesBase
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
