/*
 * Tracks whether a bat is hiding. While it is, a loop waits 3 seconds, makes a random eye object
 * blink and opens its collider to the set size, then after 5.5 seconds stops the blink and shrinks
 * the collider to zero. The flag is saved as a bool state and restored through SetBatInside.
 */
using UnityEngine;
using System.Collections;

public class HidingBat : InteractableObject
{
	[SerializeField]
	protected GameObject[] m_Nisos;
	[SerializeField]
	protected PhysicsSingleCircle[] m_Collider;
	[SerializeField]
	protected float m_ColliderSize;

	protected bool m_BatInside = false;

	protected void OnEnable ()
	{
		// Reapplies the flag so the blink loop restarts after re-enabling, because deactivating
		// the object stops its coroutines.
		SetBatInside (m_BatInside);
	}
	public void SetBatInside(bool e)
	{
		m_BatInside = e;
		// Stopping first keeps only one loop running when the flag is set repeatedly.
		StopAllCoroutines ();
		if (e) {
			StartCoroutine (EyeShowAndBlink ());
		} else 
		{
			foreach(GameObject go in m_Nisos)
			{
				Animator a = go.GetComponent<Animator> ();
				// Resetting the start trigger keeps a queued blink from firing after the stop.
				a.ResetTrigger ("StartBlink");
				a.SetTrigger ("StopBlink");
			}
		}
	}

	protected IEnumerator EyeShowAndBlink()
	{
		while (true) {
			yield return new WaitForSeconds (3f);
			int k = Random.Range (0, m_Nisos.Length);
			Animator a = m_Nisos[k].GetComponent<Animator> ();
			a.ResetTrigger ("StopBlink");
			a.SetTrigger ("StartBlink");
			// Colliders pair with eyes by index, and an eye past the end of the collider array
			// uses collider 0. For example, with 3 eyes and 2 colliders, eye 2 uses collider 0.
			m_Collider [(k<m_Collider.Length)?k:0].SetRadius (m_ColliderSize);

			yield return new WaitForSeconds (5.5f);
			a.ResetTrigger ("StartBlink");
			a.SetTrigger ("StopBlink");
			m_Collider [(k<m_Collider.Length)?k:0].SetRadius (0f);

		}
	}

	public bool HasBat()
	{
		return m_BatInside;
	}

	public override StateMicroSaveData GetState ()
	{
		BoolMicroSaveData result = new BoolMicroSaveData ();

		result.ValueB = m_BatInside;

		return result;
	}

	public override void ApplyState (StateMicroSaveData data)
	{
		BoolMicroSaveData realData = (BoolMicroSaveData)data;
		SetBatInside (realData.ValueB);
	}
}
