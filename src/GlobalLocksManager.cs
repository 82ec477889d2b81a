/*
 * Keeps the set of unlocked keys, both permanent ones and timed ones stored as absolute epoch
 * seconds, and saves them as JSON in PlayerPrefs. Unlock calls load the data once, record the key,
 * save, and refresh every registered lock. FixedUpdate pushes remaining times to floor locks and
 * drops expired timed keys. The busy flag lets only one purchase or ad flow run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GlobalLocksManager : AdvancedMonoBehaviour
{
	public const string UNLOCK_ADS_KEY = "UNLOCK_ADS_KEY";

	public static GlobalLocksManager Instance;

	protected Dictionary<string, int> m_TempLocks = new Dictionary<string, int>();
	protected HashSet<string> m_Removation = new HashSet<string>();
	protected HashSet<string> m_PersistentLocks = new HashSet<string>();
	protected bool m_Busy = false;
	protected bool m_Loaded = false;

	public GlobalLocksManager()
	{
		InstanceStart(ref Instance);
	}

	void OnDestroy()
	{
		InstanceStop(ref Instance);
	}

	public void Awake()
	{
		Load();
	}

	public void Save()
	{
		// Load runs at most once per instance, so this call only ensures the saved data has been
		// merged before it is overwritten.
		Load();
		LocksSaveData l_Data = new LocksSaveData()
		{
			PersistentLocks = m_PersistentLocks.ToArray(),
			m_TempLocks = m_TempLocks.Keys.ToArray(),
			m_TempLocksTime = m_TempLocks.Values.ToArray()
		};
		string l_Result = JsonUtility.ToJson(l_Data);
		PlayerPrefs.SetString("LocksJson", l_Result);
		PlayerPrefs.Save();
	}

	public void Load()
	{
		if (!m_Loaded)
		{
			// The flag is set before reading because each Unlock call below calls Save, and Save
			// calls Load again; the flag stops that recursion. Unreadable or missing JSON is
			// ignored and leaves the sets empty.
			m_Loaded = true;
			try
			{
				string l_Result = PlayerPrefs.GetString("LocksJson", String.Empty);
				LocksSaveData l_Data = JsonUtility.FromJson<LocksSaveData>(l_Result);
				if (l_Data.PersistentLocks != null)
				{
					foreach (string l_Lock in l_Data.PersistentLocks)
					{
						Unlock(l_Lock);
					}
				}
				if (l_Data.m_TempLocks != null && l_Data.m_TempLocksTime != null)
				{
					int l_CurrentTime = EpochTime.GetTime();
					for (int i = 0; i < l_Data.m_TempLocks.Length; i++)
					{
						// Stored times are expiry moments. For example, an expiry of 1000 with the
						// current time 400 leaves 600 seconds, which is kept because only 0 to
						// 1200 seconds (20 minutes) are restored. Unlock then adds the current
						// time back, giving 1000 again.
						int l_Time = l_Data.m_TempLocksTime[i] - l_CurrentTime;
						if (l_Time >= 0 && l_Time <= 60 * 20)
						{
							Unlock(l_Data.m_TempLocks[i], l_Time);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	public void Unlock(string key)
	{
		Load();
		m_PersistentLocks.Add(key);
		Save();
		Refresh();
	}

	public void Unlock(string key, int time)
	{
		Load();
		time += EpochTime.GetTime();
		// An existing later expiry is never shortened: if the key already expires at 900, a new
		// expiry of 800 is dropped.
		if (m_TempLocks.ContainsKey(key) && m_TempLocks[key] > time)
			return;
		m_TempLocks[key] = time;
		Save();
		Instance.Refresh();
	}

	public void Refresh()
	{
		if (LevelSelection.Instance != null)
		{
			LevelSelection.Instance.RefreshLocks();
		}
		if (LocksManager.Instance != null)
		{
			foreach (LockBase l_Lock in LocksManager.Instance.GetLockTypes())
			{
				// A lock opens if any one of its keys, or the global ads key, is unlocked.
				bool l_IsLocked = true;
				foreach (string l_Key in l_Lock.GetKeys())
				{
					if (IsTypeUnlocked(l_Key))
					{
						l_IsLocked = false;
					}
				}
				if (IsTypeUnlocked(UNLOCK_ADS_KEY))
				{
					l_IsLocked = false;
				}
				l_Lock.Lock(l_IsLocked);
			}
		}
	}

	public bool IsTypeUnlocked(string n)
	{
		Load();
		// AllFree unlocks every key; a timed key counts as unlocked as long as it is still in the
		// dictionary.
		return App.Instance.AllFree || m_PersistentLocks.Contains(n) || m_TempLocks.ContainsKey(n);
	}

	public HashSet<string> GetLocks()
	{
		Load();
		return m_PersistentLocks;
	}

	public bool SetBusy(bool b)
	{
		// Only a second claim is refused; releasing with false always succeeds.
		if (m_Busy && b)
		{
			return false;
		}
		m_Busy = b;
		return true;
	}

	public bool GetBusy()
	{
		return m_Busy;
	}

	protected void FixedUpdate()
	{
		int l_CurrentSeconds = EpochTime.GetTime();
		// Each floor lock receives the remaining time of every timed key in turn during the loop.
		foreach (string l_Lock in m_TempLocks.Keys)
		{
			if (LocksManager.Instance != null)
			{
				foreach (LockBase l_LockType in LocksManager.Instance.GetLockTypes())
				{
					if (l_LockType is FloorLockType)
					{
						l_LockType.TimeChanged(m_TempLocks[l_Lock] - l_CurrentSeconds);
					}
				}
			}
			if (m_TempLocks[l_Lock] - l_CurrentSeconds <= 0)
			{
				// Expired keys are gathered first and removed after the loop, because removing
				// from the dictionary while enumerating it throws InvalidOperationException.
				m_Removation.Add(l_Lock);
			}
		}
		if (m_Removation.Count > 0)
		{
			foreach (string l_Lock in m_Removation)
			{
				m_TempLocks.Remove(l_Lock);
			}
			m_Removation.Clear();
			Refresh();
		}
	}
}
