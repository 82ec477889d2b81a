/*
 * Invokes the serialized UnityEvent on demand, skipping the call when none is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayAction : MonoBehaviour 
{
	public UnityEvent m_Event;

	public void PlayEvent()
	{
		if (m_Event != null)
		{
			m_Event.Invoke();
		}
	}

}
