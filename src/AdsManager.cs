/*
 * Keeps one AdsManager instance and sets an ads-enabled flag from the remote "CanWatchAds" value
 * once remote config has been fetched.
 */
using Firebase.RemoteConfig;
using UnityEngine;

public class AdsManager : AdvancedMonoBehaviour
{
    public static AdsManager Instance;

    protected bool m_Adsenabled;

    void Awake() => this.InstanceStart<AdsManager>(ref Instance);
    void OnDestroy() => this.InstanceStop<AdsManager>(ref Instance);

    public override void Start()
    {
        InitRemoteConfigBase.Instance.RunAfterFetch(CheckCountryForAds);
    }
    
    /// <summary>
    /// The flag is read whether or not newData is true.
    /// </summary>
    public void CheckCountryForAds(bool newData)
    {
        EnableAdds(FirebaseRemoteConfig.GetValue("CanWatchAds").BooleanValue);
    }

    protected void EnableAdds(bool e)
    {
        m_Adsenabled = e;
    }
}
