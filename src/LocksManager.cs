/*
 * Registry of the lock components in the scene. Each registration asks GlobalLocksManager to
 * refresh, so new locks get their current state.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocksManager : AdvancedMonoBehaviour
{
    public static LocksManager Instance;

    [SerializeField]
    protected LockTime m_Time;

    protected List<LockBase> m_AllLockTypes = new List<LockBase>();

    public LocksManager()
    {
        InstanceStart(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public void AddLockType(LockBase l)
    {
        // Duplicate registrations are ignored, but the refresh still runs.
        if (!m_AllLockTypes.Contains(l))
        {
            m_AllLockTypes.Add(l);
        }
        GlobalLocksManager.Instance.Refresh();
    }

    public override void Start()
    {
        GlobalLocksManager.Instance.Refresh();
    }

    public List<LockBase> GetLockTypes()
    {
        return m_AllLockTypes;
    }

    /// <summary>
    /// The timer field must be assigned in the scene.
    /// </summary>
    public void SetLockTime(float time)
    {
        m_Time.SetTime(time);
    }
}
