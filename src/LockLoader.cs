/*
 * Builds a lock in place at start: it picks the normal prefab, or the no-ads prefab when ads can't
 * be watched, parents the instance under this object and gives it this loader's keys and timer.
 * Registering with LocksManager triggers a refresh, so the new lock gets its state at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockLoader : AdvancedMonoBehaviour
{
    [SerializeField]
    protected List<string> m_CountriesWithoutAds = new List<string>();
    [SerializeField]
    protected string m_MainKey;
    [SerializeField]
    protected List<string> m_OtherKeys;
    [SerializeField]
    protected GameObject m_PrefabNormal;
    [SerializeField]
    protected GameObject m_PrefabNoAds;
    [SerializeField]
    protected GameObject m_PrefabNotAvailable;
    [SerializeField]
    protected LockTime m_LockTime;

    protected GameObject m_Object;

    public override void Start()
    {
        // When everything is free, no lock is created at all.
        if (App.Instance.AllFree)
        {
            return;
        }
        GameObject l_Prefab = m_PrefabNormal;
        if (!AdsInitialize.CanWatchAds())
        {
            l_Prefab = m_PrefabNoAds;
        }
        m_Object = Instantiate(l_Prefab);
        m_Object.transform.parent = transform;
        m_Object.transform.Identity();
        // The chosen prefab must carry a LockBase component, or the calls below fail.
        LockBase l_Lock = m_Object.GetComponent<LockBase>();
        l_Lock.SetKeys(m_MainKey, m_OtherKeys);
        l_Lock.SetLockTime(m_LockTime);
        LocksManager.Instance.AddLockType(l_Lock);
    }
}
