/*
 * Each frame copies m_Active's world x onto m_Pre, then clamps m_Pre's local x offset from its
 * starting position into the m_PreLimitation range and restores its starting local y and z.
 */
using UnityEngine;

public class BodyLineRoughtificator : MonoBehaviour
{
	[SerializeField]
	protected Transform m_Pre;

	[SerializeField]
	protected Transform m_Active;

	[SerializeField]
	protected float m_Length;

	[SerializeField]
	protected Vector2 m_PreLimitation;

	protected Vector3 m_Position;

	protected void Start()
	{
		m_Position = m_Pre.localPosition;
	}

	protected void Update()
	{
		Vector3 position = m_Pre.position;
		Vector3 position2 = m_Active.position;
		position.x = position2.x;
		m_Pre.position = position;
		Vector3 localPosition = m_Pre.localPosition;
		// For example, with a start x of 1, limits of (-0.5, 0.5) and a followed local x of 3, the
		// offset 2 clamps to 0.5, so x becomes 1.5.
		localPosition.x = m_Position.x + Mathf.Clamp(localPosition.x - m_Position.x, m_PreLimitation.x, m_PreLimitation.y);
		localPosition.y = m_Position.y;
		localPosition.z = m_Position.z;
		m_Pre.localPosition = localPosition;
	}
}
