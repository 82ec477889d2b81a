/*
 * Each frame, shifts every layer horizontally from its starting position in proportion to how far
 * the camera's screen centre is from a reference point. m_Transforms, m_Speeds and the recorded
 * start positions are indexed in parallel, so the lists must match in length.
 */
using System.Collections.Generic;
using UnityEngine;

public class Paralax : InteractableObject
{
	[SerializeField]
	protected List<Transform> m_Transforms;

	[SerializeField]
	protected List<float> m_Speeds;

	[SerializeField]
	protected Camera m_Camera;

	[SerializeField]
	protected Transform m_ParalaxCenter;

	protected override void Init()
	{
		base.Init();
		foreach (Transform m_Transform in m_Transforms)
		{
			// Start positions are captured once, and every later move is computed from them rather
			// than from the current position.
			m_Positions.Add(m_Transform.position);
		}
	}

	protected List<Vector3> m_Positions = new List<Vector3>();

	private void Update()
	{
		Vector3 v = m_Camera.ScreenToWorldPoint(new Vector3(0.5f * (float)Screen.width, 0.5f * (float)Screen.height, 0f));
		float num = v.x - m_ParalaxCenter.position.x;
		for (int i = 0; i < m_Transforms.Count; i++)
		{
			Vector3 position = m_Positions[i];
			// For example, a camera centre 4 units right of the reference with speed 0.5 places
			// the layer 2 units right of its start.
			position.x += num * m_Speeds[i];
			m_Transforms[i].position = position;
		}
	}
}
