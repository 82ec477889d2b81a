/*
 * Decides how often each hint key may be shown and keeps per-key counts as JSON in PlayerPrefs.
 * Keys and Counts are parallel lists, where the same index belongs to one key. StartHint asks
 * MustShowKey before creating a HintEntity, and the entity later calls Add to raise the count.
 * FinalizeKey sets the count high enough that the key is refused from then on.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintsManagerData
{
    public List<string> Keys;
    public List<int> Counts;
}

public class HintsManager : TrackingManagerBase
{
    public static HintsManager Instance;

    [SerializeField]
    protected int m_Interval;
    [SerializeField]
    protected int m_MaxCount;

    protected HintsManagerData m_Data;

    protected void Awake()
    {
        LoadData();
        InstanceStart(ref Instance);
    }
    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public bool MustShowKey(string key)
    {
        for (int i = 0; i < m_Data.Keys.Count; i++)
        {
            if (key == m_Data.Keys[i])
            {
                int c = m_Data.Counts[i] + 1;
                // A key is shown when the next count is one past a multiple of m_Interval and
                // stays below m_MaxCount intervals. With interval 3 and max 2, stored counts of 0
                // and 3 are shown, while 1, 2 and 6 are not. A refused check saves the incremented
                // count, so skipped requests also advance it.
                bool r = (c % m_Interval == 1) && (c / m_Interval < m_MaxCount);
                if(!r)
                {
                    m_Data.Counts[i] = c;
                    SaveData();
                }
                return r;
            }
        }
        // A new key starts at 0 and is shown. This addition is only persisted by a later SaveData
        // call.
        m_Data.Keys.Add(key);
        m_Data.Counts.Add(0);
        return true;
    }
    public void Add(string key)
    {
        for (int i = 0; i < m_Data.Keys.Count; i++)
        {
            if (key == m_Data.Keys[i])
            {
                m_Data.Counts[i] = m_Data.Counts[i] + 1;
                SaveData();
            }
        }
    }
    public void FinalizeKey(string key)
    {
        // Twice the threshold, so c / m_Interval is at least m_MaxCount in every later MustShowKey
        // check, and the key is refused.
        int c = 2 * m_Interval * m_MaxCount;
        for (int i = 0; i < m_Data.Keys.Count; i++)
        {
            if (key == m_Data.Keys[i])
            {
                m_Data.Counts[i] = c;
                SaveData();
                return;
            }
        }
        m_Data.Keys.Add(key);
        m_Data.Counts.Add(c);
        SaveData();
    }

    protected void LoadData()
    {
        string s = PlayerPrefs.GetString("HintsManagerJson", "");
        try
        {
            // Parse errors are swallowed, and null data or lists fall back to empty ones below, so
            // a missing or damaged entry starts an empty store.
            m_Data = JsonUtility.FromJson<HintsManagerData>(s);
        }
        catch (System.Exception) { }
        if (m_Data == null)
        {
            m_Data = new HintsManagerData();
        }
        if (m_Data.Keys == null) m_Data.Keys = new List<string>();
        if (m_Data.Counts == null) m_Data.Counts = new List<int>();
    }
    protected void SaveData()
    {
        string s = JsonUtility.ToJson(m_Data);
        PlayerPrefs.SetString("HintsManagerJson", s);
        PlayerPrefs.Save();
    }
    public HintEntity StartHint(Transform t, Transform dynamicTransform, string prefab, string key, float delay, float scale)
    {
        if (Instance.MustShowKey(key))
        {
            HintEntity e = new HintEntity(t, transform, dynamicTransform, prefab, key, delay, scale);
            StartEntity(e);
            return e;
        }
        return null;
    }

    public void ClearDatabase()
    {
        m_Data = new HintsManagerData();
        m_Data.Keys = new List<string>();
        m_Data.Counts = new List<int>();
        SaveData();
    }
}
