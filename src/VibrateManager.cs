/*
 * Singleton holding the set of active vibration sources. The device vibrates with a repeating
 * pattern while any source is registered and the app's vibration setting is on. Otherwise
 * vibration is cancelled.
 */
using System.Collections.Generic;
using UnityEngine;

public class VibrateManager : AdvancedMonoBehaviour
{
	public static VibrateManager Instance;
	protected HashSet<VibrateEntity> m_Objects = new HashSet<VibrateEntity>();

	protected void Awake()
	{
		InstanceStart(ref Instance);
	}

	protected void OnDestroy()
	{
		InstanceStop(ref Instance);
	}

	public void Register(VibrateEntity o)
	{
		if(!App.Instance.Vibration)
		{
			return;
		}

		if(m_Objects.Add(o))
			Refresh();
	}

	public void Unregister(VibrateEntity o)
	{
		if(!App.Instance.Vibration)
		{
			// With vibration off, removal still happens so no entry is left behind, but no refresh
			// is made.
			m_Objects.Remove(o);
			return;
		}

		if(m_Objects.Remove(o))
			Refresh();
	}

	public void Refresh()
	{
		if(App.Instance.Vibration && m_Objects.Count > 0)
		{
			Vibration.Vibrate(new long[] { 1, 900, 1, 900}, 2);
		}
		else
		{
			Vibration.Cancel();
		}

	}


}
