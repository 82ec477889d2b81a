using System;

/// <summary>
/// One ad network for AdsInitialize: asks the network for a rewarded ad, tells whether one can be
/// shown, shows it and reports the end through m_OnAdFinished (watched) or m_OnAdFinishedUnsuc
/// (failed or closed early). An ad watched to the end opens the locks for m_UnlockTime minutes.
/// </summary>
public abstract class AdsServicesBase
{
    public Action m_OnAdFinished;
    public Action m_OnAdFinishedUnsuc;

    protected int m_UnlockTime;
    protected bool m_RequestFinished;
    protected bool m_AdAvailable;
    protected bool m_WatchingFailed;

    public virtual void Init()
    {
        StartRequestAd();
    }

    public void SetUnlockTime(int time)
    {
        m_UnlockTime = time;
    }

    public void StartRequestAd()
    {
        m_RequestFinished = false;
        m_AdAvailable = false;
        RequestAd();
    }

    protected abstract void RequestAd();

    protected void RequestFinished(bool available)
    {
        m_RequestFinished = true;
        m_AdAvailable = available;
    }

    public bool IsRequestFinished()
    {
        return m_RequestFinished;
    }

    public bool CanWatchAdd()
    {
        return m_RequestFinished && m_AdAvailable;
    }

    public void WatchAd()
    {
        m_WatchingFailed = false;
        m_AdAvailable = false;
        ShowAd();
    }

    protected abstract void ShowAd();

    public bool IsWatchingFailed()
    {
        return m_WatchingFailed;
    }

    protected void AdFinished()
    {
        GlobalLocksManager.Instance.Unlock(GlobalLocksManager.UNLOCK_ADS_KEY, m_UnlockTime * 60);
        m_OnAdFinished?.Invoke();
        StartRequestAd();
    }

    protected void AdFailed()
    {
        m_WatchingFailed = true;
        m_OnAdFinishedUnsuc?.Invoke();
        StartRequestAd();
    }

    public virtual void OnApplicationPause(bool pause)
    {
    }

    public virtual void FixedUpdate()
    {
    }
}
