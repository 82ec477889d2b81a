/*
 * Loads Firebase Remote Config once per run. Start launches a coroutine that waits for Firebase,
 * registers default values for every key below, and starts a fetch whose continuation only raises
 * m_DataFetched. Update polls that flag each frame, activates the fetched values, passes the
 * activation result to every callback registered through RunAfterFetch, then disables itself. When
 * App.Instance.Services is false, neither the fetch nor the callbacks happen.
 */
using System.Collections;
using System.Collections.Generic;
 
using UnityEngine;
using UnityEngine.Events;

using Firebase.RemoteConfig;

public class InitRemoteConfigBase : AdvancedMonoBehaviour {

    public static InitRemoteConfigBase Instance;

    //use glvbal version for all updates
    public const string SIDE_BANNER_VERSION = "SideBanerVersion";
    public const string MORE_APPS_VERSION = "MoreAppsVersion";
    public const string MORE_APPS_ICON_VERSION = "MoreAppsIconVersion";
    public const string CROSS_PROMO_VERSION = "CrossPromoteVersion";
    public const string CROSS_PROMO_UNLOCK_TIME = "CrossPromoteUnlockTime";
    public const string ADS_PRIORITY = "AdsPriority";
    public const string CAN_WATCH_ADS = "CanWatchAds";
    public const string PUSH_NOTIFICATION_VERSION = "PushNotificationVesion";
    public const string XMAS = "ActivateXmasEvent";
    public const string REQUEST_RETRY_TIMES = "RequestRetryTimes";

    //always 0 for turn off feature, increment version for refresh and(or) turn on feature
    public const int DefaultVersionInt = 0;
    //default string for switch on off
    public const string DefualtVersion = "0";
    /// <summary>
    /// Default for RequestRetryTimes; ServerRequest clamps whatever value it reads to the range
    /// 0..5.
    /// </summary>
    public const int DefaultRetries = 1;

    /// <summary>
    /// Listeners fire once, from Update, so a handler added through RunAfterFetch after that call
    /// is never invoked.
    /// </summary>
    public UnityAction<bool> m_OnDataFetched;
    public bool m_DataFetched;


    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public override void Start()
    {

        if(!App.Instance.Services)
            return;

        StartCoroutine(InitRemoteConfig());
    }


    IEnumerator InitRemoteConfig()
    {
        // Checks once per frame until AnalyticsManager reports Firebase ready, so SetDefaults and
        // FetchAsync run only after that.
        while (!AnalyticsManager.Instance.FirebaseInitialized())
            yield return null;

        Dictionary<string, object> defaultsAndJSV = new Dictionary<string, object>();
        defaultsAndJSV.Add(PUSH_NOTIFICATION_VERSION, DefaultVersionInt);
        defaultsAndJSV.Add(SIDE_BANNER_VERSION, DefaultVersionInt);
        defaultsAndJSV.Add(MORE_APPS_VERSION, DefaultVersionInt);
        defaultsAndJSV.Add(MORE_APPS_ICON_VERSION, DefaultVersionInt);
        defaultsAndJSV.Add(CROSS_PROMO_VERSION, DefaultVersionInt);
        defaultsAndJSV.Add(REQUEST_RETRY_TIMES, DefaultRetries);
        defaultsAndJSV.Add(XMAS, DefaultVersionInt);
        defaultsAndJSV.Add(CROSS_PROMO_UNLOCK_TIME, 15);
        defaultsAndJSV.Add(CAN_WATCH_ADS, true);
        defaultsAndJSV.Add(ADS_PRIORITY, @"{""m_Data"":[{""m_Name"":""IRONSOURCE"",""m_Count"":2},{""m_Name"":""CROSSPROMO"",""m_Count"":1}]}");

        // Keys without a fetched value read these defaults. For example, RequestRetryTimes reads 1
        // until a fetched value is activated.
        FirebaseRemoteConfig.SetDefaults(defaultsAndJSV);

        FirebaseRemoteConfig.FetchAsync().ContinueWith(FetchComplete);
    }

    void Update()
    {
        if (!App.Instance.Services)
            return;

        if (m_DataFetched)
        {
            // Activation and the callbacks run here inside Update rather than in FetchComplete.
            // FetchComplete sets the flag whether or not the fetch task succeeded, and the bool
            // from ActivateFetched is what listeners receive.
            bool fetchSuccessfull = FirebaseRemoteConfig.ActivateFetched();
            Debug.Log("@@@@@@@@@@@@@@@@@@@@ Remote config data fetched");
            m_OnDataFetched?.Invoke(fetchSuccessfull);
            // Disabling the component stops Update, so activation and the callback happen only
            // once.
            enabled = false;
        }         
    }

    void FetchComplete(System.Threading.Tasks.Task fetchTask)
    {
        m_DataFetched = true;
    }

    //after data fetched finished what ton run
    public void RunAfterFetch(UnityAction<bool> m)
    {
        m_OnDataFetched += m;
    }
}
