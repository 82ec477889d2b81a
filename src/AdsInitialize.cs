/*
 * Runs rewarded ads across several ad networks in a weighted rotation read from Firebase Remote
 * Config. After the config fetch, Init caches the rotation in PlayerPrefs and parses it into
 * m_Data. WatchAd then builds an ordered list of network keys with GetSequence, and
 * ProcessSequence tries each network in turn, creating each one on first use through
 * GetOrCreateService. Whichever of WatchingCompleted or WatchingFailed fires first stops every
 * coroutine, closes the loader and reports the result once to the caller's delegate. m_AdIndex
 * persists across sessions, so the rotation continues where it left off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class AdsInitialize : AdvancedMonoBehaviour
{
    /// <summary>
    /// Rotation as JSON: a list of network names, each with a count of slots per round. The default
    /// gives 5+5+3+1 = 14 slots. Every set is saved to disk immediately.
    /// </summary>
    private string m_AdPriority { get { return PlayerPrefs.GetString("AdPriority", "{\"m_Data\":[{\"m_Name\":\"SUPERAWESOME\",\"m_Count\":5},{\"m_Name\":\"KIDOZ\",\"m_Count\":5},{\"m_Name\":\"IRONSOURCE\",\"m_Count\":3},{\"m_Name\":\"CROSSPROMO\",\"m_Count\":1}]}"); } set { PlayerPrefs.SetString("AdPriority", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Persisted position in the rotation. It rises each time an ad is shown and resets to 0 when
    /// the remote rotation changes.
    /// </summary>
    protected int m_AdIndex { get { return PlayerPrefs.GetInt("AdIndex", 0); } set { PlayerPrefs.SetInt("AdIndex", value); PlayerPrefs.Save(); } }

    public static AdsInitialize Instance;

    public GameObject           m_IronSourceEventsPrefab;
    public GameObject           m_KidozObject;
    
    protected Dictionary<Type, AdsServicesBase>   m_Services = new Dictionary<Type, AdsServicesBase>();
    protected UnlockResultDelegate                m_ResultMethod;
    protected int                                 m_UnlockTime;
    protected AdsPriorityData                     m_Data;

    // ---------------------------------------------------------------------------
    void Awake()
    {
        InstanceStart(ref Instance);
    }
    // ---------------------------------------------------------------------------
    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }
    // ---------------------------------------------------------------------------
    public override void Start()
    {
        // if no firebase - do nothing
        if (!App.Instance.Services)
        {
            return;
        }

        InitRemoteConfigBase.Instance.RunAfterFetch(Init); 
    }
    // ---------------------------------------------------------------------------
    public static bool CanWatchAds()
    {
        // Any exception while reading the remote value counts as ads not allowed.
        try
        {
            if (!App.Instance.DisableAds)
            {
                var fConfigValue = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("CanWatchAds");
                return fConfigValue.BooleanValue;
            }
            else
            {
                return false;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }
    // ---------------------------------------------------------------------------
    public AdsServicesBase GetServiceByKey(string key)
    {
        // Unknown keys return null, which ProcessSequence skips, so an unrecognised name in the
        // remote rotation is ignored.
        switch (key)
        {
            case "IRONSOURCE":      return GetOrCreateService<IronSourceAdsServices>();
            case "SUPERAWESOME":    return GetOrCreateService<SuperAwesomeAdsServices>();
            case "KIDOZ":           return GetOrCreateService<KidozAdsServices>();
            case "NOADS":           return GetOrCreateService<NoAdsServices>();
            case "CROSSPROMO":      return GetOrCreateService<CrossPromoteAdsServices>();
            default: return null;
        }
    }
    // ---------------------------------------------------------------------------
    protected AdsServicesBase GetOrCreateService<T>() where T : AdsServicesBase, new()
    {
        // Only one instance exists per service type. The unlock time is passed only at creation,
        // so a service keeps whatever m_UnlockTime held at that moment.
        if (m_Services.ContainsKey(typeof(T)))
        {
            return m_Services[typeof(T)];
        }
        T fT = new T();
        fT.Init();
        fT.SetUnlockTime(m_UnlockTime);
        m_Services[typeof(T)] = fT;

        Debug.Log("@@@@@@@@@@@@@@@@@@@ create and init " + fT);
        
        return fT;
    }
    // ---------------------------------------------------------------------------
    void Init(bool newRemoteConfigValues)
    {
        if (CanWatchAds() == false)
        {
            return;
        }

        m_UnlockTime = (int)Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("CrossPromoteUnlockTime").LongValue;

        // The stored rotation is replaced only when the remote string differs and parses with a
        // non-null list. An unparsable value still resets the index but keeps the previous
        // rotation.
        string fAdPriority = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("AdsPriority").StringValue;
        // if differ from player prefs - refresh.
        if (fAdPriority != m_AdPriority)
        {
            m_AdIndex = 0;
            
            AdsPriorityData fAdsPriorityData = null;
            try
            {
                fAdsPriorityData = JsonUtility.FromJson<AdsPriorityData>(fAdPriority);
            }
            catch (Exception)
            {
            }
            if (fAdsPriorityData != null && fAdsPriorityData.m_Data != null)
            {
                m_AdPriority = fAdPriority;
            }
        }
        // Always parsed from PlayerPrefs, so the default rotation applies until a valid remote one
        // has been stored.
        m_Data = JsonUtility.FromJson<AdsPriorityData>(m_AdPriority);

        StartCoroutine(PreCreateMethod());
    }
    // ---------------------------------------------------------------------------
    protected IEnumerator PreCreateMethod()
    {
        // Kidoz and IronSource are created and initialised two seconds after Init, whatever the
        // rotation says.
        yield return new WaitForSeconds(2f);
        Debug.Log("@@@@@@@@@@@@@@@@@@@ precreate");
        GetOrCreateService<KidozAdsServices>();
        GetOrCreateService<IronSourceAdsServices>();
    }
    // ---------------------------------------------------------------------------
    public void PreloadAd()
    {
        Debug.Log("@@@@@@@@@@@@@@@@@@@ preload");
        var fSequence = GetSequence();

        string fCheck = "@@@@@@@@@@@@@@@@@@@ Sequence == ";
        foreach (var fName in fSequence)
        {
            fCheck += "  "+fName;
        }
        Debug.Log(fCheck);

        // Creates every service named in the sequence, then starts a request on every cached
        // service, including pre-created ones that the sequence does not name.
        foreach (string fName in fSequence)
        {
            GetServiceByKey(fName);
        }

        foreach (var fS in m_Services.Values)
        {
            fS.StartRequestAd();
        }
    }
    // ---------------------------------------------------------------------------
    protected List<string> GetSequence()
    {
        // Relies on m_Data set by Init. Example with the default rotation and m_AdIndex 11: the
        // round is 5 SUPERAWESOME, 5 KIDOZ, 3 IRONSOURCE and 1 CROSSPROMO. Slot 11 % 14 = 11 falls
        // in IRONSOURCE, so the result is IRONSOURCE, SUPERAWESOME, KIDOZ, CROSSPROMO, NOADS.
        List<string> fSequence = new List<string>();

        List<string> fOneRoundSequence = new List<string>();
        for (int i = 0; i < m_Data.m_Data.Count; i++)
        {
            fOneRoundSequence.AddRange(Enumerable.Repeat(m_Data.m_Data[i].m_Name, m_Data.m_Data[i].m_Count));
        }

        if (fOneRoundSequence.Count > 0)
        {
            fSequence.Add(fOneRoundSequence[m_AdIndex % fOneRoundSequence.Count]);
        }

        // Fallbacks are every other network with a positive count, each added once, in config
        // order.
        for (int i = 0; i < m_Data.m_Data.Count; i++)
        {
            if (m_Data.m_Data[i].m_Count > 0 && m_Data.m_Data[i].m_Name != fSequence[0])
            {
                fSequence.Add(m_Data.m_Data[i].m_Name);
            }
        }

        // NOADS is always the last resort.
        fSequence.Add("NOADS");

        return fSequence;
    }
    // ---------------------------------------------------------------------------
    public void WatchAd(UnlockResultDelegate d)
    {
        var fSequence = GetSequence();

        string f = "@@@@@@@@@@@@@@@@@@@ Sequence == ";
        foreach (var fName in fSequence)
        {
            f += "  " + fName;
        }
        Debug.Log(f);
        StartCoroutine(ProcessSequence(fSequence, d));
    }
    // ---------------------------------------------------------------------------
    protected IEnumerator ProcessSequence(List<string> sequence, UnlockResultDelegate d)
    {
        m_ResultMethod = d;
        Loader.Instance.Open();

        // A single five-second budget covers the whole sequence. Once it is spent, later services
        // are only checked, not waited for.
        float fTimeRequestStarted = Time.time;
        foreach (var fName in sequence)
        {
            var fService = GetServiceByKey(fName);
            if (fService != null)
            {
                Debug.Log("### Service "+fService + " ----------------");
                while (!fService.IsRequestFinished() && Time.time - fTimeRequestStarted < 5f)
                    yield return null;

                Debug.Log(fService.IsRequestFinished() + " " + fService.CanWatchAdd());
                // If Watching returns without a result callback, the loop moves on to the next
                // network.
                if (fService.IsRequestFinished() && fService.CanWatchAdd())
                {
                    yield return StartCoroutine(Watching(fService));
                }
            }
        }

        // Reached only when no network delivered a result callback, because either callback stops
        // this coroutine first.
        WatchingFailed();
    }
    // ---------------------------------------------------------------------------
    protected IEnumerator Watching(AdsServicesBase service)
    {
        service.m_OnAdFinishedUnsuc = WatchingFailed;
        service.m_OnAdFinished = WatchingCompleted;

        service.WatchAd();

        // The index advances as soon as an ad is shown, whatever the outcome, so the next WatchAd
        // starts from the next slot.
        m_AdIndex++;

        // Waits until the service reports failure. A result callback ends this wait earlier
        // through StopAllCoroutines.
        while (!service.IsWatchingFailed())
        {
            yield return null;
        }
    }
    // ---------------------------------------------------------------------------
    protected void WatchingFailed()
    {
        Debug.Log("@@@@@@@@@@@@@@@@@@@ watch failed");

        // Stops ProcessSequence and Watching so that no further network is tried after a result.
        StopAllCoroutines();
        Loader.Instance.Close();

        m_ResultMethod?.Invoke(LockEffectType.UnlockUnsucc);
        // Cleared so that a late second callback reports nothing.
        m_ResultMethod = null;
    }
    // ---------------------------------------------------------------------------
    protected void WatchingCompleted()
    {
        Debug.Log("@@@@@@@@@@@@@@@@@@@ watch completed");

        StopAllCoroutines();
        Loader.Instance.Close();

        m_ResultMethod?.Invoke(LockEffectType.UnlockSucc);
        m_ResultMethod = null;
    }
    // ---------------------------------------------------------------------------
    protected void OnApplicationPause(bool p)
    {
        // Pause and FixedUpdate are forwarded only to services that have already been created.
        foreach (var fService in m_Services.Values)
        {
            fService.OnApplicationPause(p);
        }
    }
    // ---------------------------------------------------------------------------
    protected void FixedUpdate()
    {
        foreach (var fService in m_Services.Values)
        {
            fService.FixedUpdate();
        }
    }
}
