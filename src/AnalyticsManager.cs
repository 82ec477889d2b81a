using System;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Front of the game's analytics: events are written to the log and, once Firebase is initialized,
/// sent to Firebase Analytics with the screens and single time events; exceptions are logged with
/// the custom keys set so far.
/// </summary>
public class AnalyticsManager : AdvancedMonoBehaviour
{
    public static AnalyticsManager Instance;
    protected const string SINGLE_TIME_PREFIX = "AnalyticsSingleTime_";
    protected static Dictionary<string, string> m_CustomKeys = new Dictionary<string, string>();

    protected bool m_FirebaseInitialized;
    protected string m_Screen = string.Empty;

    protected virtual void Awake()
    {
        InstanceStart<AnalyticsManager>(ref Instance);
    }

    protected virtual void OnDestroy()
    {
        InstanceStop<AnalyticsManager>(ref Instance);
    }

    protected void InitializeFirebase()
    {
        m_FirebaseInitialized = true;
    }

    public bool FirebaseInitialized()
    {
        return m_FirebaseInitialized;
    }

    public void SetScreen(string screen)
    {
        if (!m_FirebaseInitialized || screen == m_Screen)
        {
            return;
        }

        m_Screen = screen;
        FirebaseAnalytics.SetCurrentScreen(screen, null);
    }

    public void comLogEvent(string name, Parameter[] parameters = null)
    {
        LogEvent(name, parameters);
    }

    public void guiLogEvent(string name)
    {
        LogEvent(name, null);
    }

    /// <summary>
    /// Logs the event only the first time it happens on this device.
    /// </summary>
    public void SingleTimeObject(string name)
    {
        if (!m_FirebaseInitialized)
        {
            return;
        }

        string key = SINGLE_TIME_PREFIX + name;
        if (PlayerPrefs.GetInt(key, 0) != 0)
        {
            return;
        }

        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
        LogEvent(name, null);
    }

    protected void LogEvent(string name, Parameter[] parameters)
    {
        string text = "Analytics event " + name;
        if (parameters != null)
        {
            foreach (Parameter p in parameters)
            {
                text += " " + p.Name + "=" + p.Value;
            }
        }
        Debug.Log(text);

        if (!m_FirebaseInitialized)
        {
            return;
        }

        if (parameters == null)
        {
            FirebaseAnalytics.LogEvent(name);
        }
        else
        {
            FirebaseAnalytics.LogEvent(name, parameters);
        }
    }

    public static void SetCustomKey(string key, string value)
    {
        m_CustomKeys[key] = value;
    }

    public static void LogException(Exception exception, string message = null)
    {
        string keys = string.Empty;
        foreach (var pair in m_CustomKeys)
        {
            keys += " " + pair.Key + "=" + pair.Value;
        }

        Debug.LogError((message != null ? message + ": " : string.Empty) + exception.Message + (keys.Length > 0 ? " [" + keys.Trim() + "]" : string.Empty));
    }
}
