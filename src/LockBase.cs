/*
 * Base component for a lock: it holds a main key and extra keys, and optionally a LockTime
 * display. It defines the virtual hooks that the managers call (Lock, TimeChanged, OnCommand,
 * IsLocked).
 */
using System.Collections.Generic;
using UnityEngine;

public class LockBase : AdvancedMonoBehaviour
{
    [SerializeField]
    protected string m_MainKey;
    [SerializeField]
    protected List<string> m_OtherKeys;
    protected LockTime m_LockTime;

    public void SetKeys(string m, List<string> o)
    {
        m_MainKey = m;
        m_OtherKeys = o;
    }

    /// <summary>
    /// The main key comes first. m_OtherKeys must not be null, or ToArray throws.
    /// </summary>
    public virtual List<string> GetKeys()
    {
        List<string> l_Result = new List<string>();
        l_Result.Add(m_MainKey);
        l_Result.AddRange(m_OtherKeys.ToArray());
        return l_Result;
    }

    public virtual void Lock(bool locked)
    {
    }

    public virtual void PlayEffect(LockEffectType e)
    {
    }
    
    public virtual void OnCommand(string command)
    {
        Debug.Log("Command : " + command);
    }

    #region LockTime
    public void SetLockTime(LockTime t)
    {
        m_LockTime = t;
    }

    public virtual void TimeChanged(float time)
    {
        // Without an assigned LockTime, time updates are dropped.
        if (m_LockTime != null)
        {
            m_LockTime.SetTime(time);
        }
    }
    #endregion
    protected virtual void Update()
    {
    }
    public virtual bool IsLocked()
    {
        return false;
    }
}
