/*
 * Tracks a timed unlock earned by watching an ad. The watch time is kept in PlayerPrefs under
 * "AdsTimer". Content stays unlocked for a number of minutes, 20 until Remote Config sets it. The
 * class also formats the time left as mm:ss.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using UnityEngine.Events;
using UnityEngine.UI;
using Firebase.Analytics;
using Firebase.RemoteConfig;

public class AdsController : MonoBehaviour
{
    public static AdsController m_Instance;


    /// <summary>
    /// Minutes the unlock lasts; Remote Config replaces this once a fetch completes.
    /// </summary>
    private int m_UnlockedWithAdsTime = 20;

    public DateTime m_TimeWatched;

    public void SetTimeWatched()
    {
        m_TimeWatched = DateTime.Now;

        // The time is saved as text in the current culture format, and LoadTimer reads it back
        // with DateTime.Parse.
        PlayerPrefs.SetString("AdsTimer", m_TimeWatched.ToString());
    }

    public bool IsUnlockedWithAds()
    {
        LoadTimer();

        // The stored time is reloaded on each call, so a watch recorded by another instance is
        // seen.
        return (DateTime.Now - m_TimeWatched).TotalMinutes < m_UnlockedWithAdsTime;
    }

    /// <summary>
    /// Only the first instance becomes m_Instance; later ones leave it as it is.
    /// </summary>
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        InitRemoteConfigBase.Instance.RunAfterFetch(UpdateMaxTimer);
        LoadTimer();
    }

    public void UpdateMaxTimer(bool newData)
    {
        // The remote value is truncated to int.
        m_UnlockedWithAdsTime = (int)FirebaseRemoteConfig.GetValue("CrossPromoteUnlockTime").LongValue;
    }

    public string GetTimeleftString()
    {
        // With 20 minutes allowed and a watch 5m30s ago, this gives "14:30". Whole hours are
        // counted into the minutes.
        TimeSpan left = (new TimeSpan(0, m_UnlockedWithAdsTime, 0)) - (DateTime.Now - m_TimeWatched);

        return ((int)left.TotalMinutes).ToString("00") + ":" + left.Seconds.ToString("00");
    }

    void LoadTimer()
    {
        if (PlayerPrefs.HasKey("AdsTimer"))
        {
            m_TimeWatched = DateTime.Parse(PlayerPrefs.GetString("AdsTimer"));
        }
        else
        {
            // Without a saved time, a date in the past keeps content locked.
            m_TimeWatched = new DateTime(2000, 1, 1);
        }
    }
}
