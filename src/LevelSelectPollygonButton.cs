/*
 * Collider click target: a mouse press runs m_clickDelegate only while m_Interactable is true.
 */
using UnityEngine;

public class LevelSelectPollygonButton : MonoBehaviour
{
	public bool m_Interactable = true;

	public ActionDelegate m_clickDelegate;

	private void OnMouseDown()
	{
		if (m_Interactable && m_clickDelegate != null)
		{
			m_clickDelegate();
		}
	}
}
