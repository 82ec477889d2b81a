/*
 * Startup waits for the remote config fetch, then looks for the video stored under the configured
 * version. If the file is missing, it downloads the video from m_VideoUrl. The video is ready once
 * m_VideoPath is set and nothing is playing. Play records today's date, waits m_Length seconds
 * with m_Playing set, then calls the finish action.
 */
using System;
using System.Collections;
using System.IO;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The game's own cross-promotion video, shown in place of a rewarded ad. It is downloaded once per
/// remote "CrossPromoteVersion" (0 turns the feature off), can be shown once a day and calls the
/// finish action when it has played to its end.
/// </summary>
public class CrossPromoteVideo : AdvancedMonoBehaviour
{
    public static CrossPromoteVideo m_Instance;

    protected const string LAST_DAY_KEY = "CrossPromoteVideoDay";

    [SerializeField]
    protected string m_VideoUrl;
    [SerializeField]
    protected float m_Length = 15f;

    protected UnityAction m_FinishAction;
    protected string m_VideoPath;
    protected bool m_Playing;

    protected void Awake()
    {
        m_Instance = this;
    }

    protected void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    public override void Start()
    {
        if (!App.Instance.Services)
        {
            return;
        }

        InitRemoteConfigBase.Instance.RunAfterFetch(Init);
    }

    protected void Init(bool newRemoteConfigValues)
    {
        string version = FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CROSS_PROMO_VERSION).StringValue;
        // When the version equals InitRemoteConfigBase.DefualtVersion, m_VideoPath stays null, so
        // IsReady stays false.
        if (version == InitRemoteConfigBase.DefualtVersion)
        {
            return;
        }

        // The folder is named after the version, so each new version is downloaded again.
        string folder = Application.persistentDataPath + "/CrossPromote/" + version + "/";
        string path = folder + "video.mp4";
        if (File.Exists(path))
        {
            m_VideoPath = path;
        }
        else
        {
            StartCoroutine(Download(folder, path));
        }
    }

    protected IEnumerator Download(string folder, string path)
    {
        // The download address does not depend on the version.
        WWW www = new WWW(m_VideoUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(path, www.bytes);
            m_VideoPath = path;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    public void SetFinishAction(UnityAction action)
    {
        m_FinishAction = action;
    }

    public bool IsReady()
    {
        return !m_Playing && m_VideoPath != null;
    }

    public bool CanShowAdToday()
    {
        // Compares today's local date, as yyyy-MM-dd text, with the last date stored. An empty
        // stored value allows a show.
        return PlayerPrefs.GetString(LAST_DAY_KEY, string.Empty) != DateTime.Today.ToString("yyyy-MM-dd");
    }

    public void Play()
    {
        if (!IsReady())
        {
            return;
        }

        // The day is saved before playing, so the video counts as shown for today even if it is
        // cut short.
        PlayerPrefs.SetString(LAST_DAY_KEY, DateTime.Today.ToString("yyyy-MM-dd"));
        PlayerPrefs.Save();
        StartCoroutine(Playing());
    }

    protected IEnumerator Playing()
    {
        m_Playing = true;
        // The finish action runs after m_Length seconds, 15 by default.
        yield return new WaitForSeconds(m_Length);
        m_Playing = false;
        m_FinishAction?.Invoke();
    }
}
