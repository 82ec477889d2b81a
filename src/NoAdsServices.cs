/// <summary>
/// Last entry of every ad sequence: it has no ad to show, so reaching it ends the sequence unwatched.
/// </summary>
public class NoAdsServices : AdsServicesBase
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
