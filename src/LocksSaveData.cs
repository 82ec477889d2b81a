using System;

/// <summary>
/// Saved locks state: keys unlocked for good, and keys unlocked for a time with the epoch time
/// each one ends at.
/// </summary>
[Serializable]
public class LocksSaveData
{
	public string[] PersistentLocks;
	public string[] m_TempLocks;
	public int[] m_TempLocksTime;
}
