/*
 * Scrolls cloud renderers to the left and wraps each one back to the right marker. Init caches
 * both marker positions and gives each renderer a random speed factor, and Update moves the clouds
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudsMover : AdvancedMonoBehaviourWithInit
{
	[SerializeField]
	protected float m_Speed;
	[SerializeField]
	protected List<Renderer> m_Renderers;
	[SerializeField]
	protected Transform m_L;
	[SerializeField]
	protected Transform m_R;

	protected Vector3 m_LPosition;
	protected Vector3 m_RPosition;
	protected float[] m_Speeds;


	protected override void Init ()
	{
		base.Init ();

		m_LPosition = m_L.position;
		m_RPosition = m_R.position;

		m_Speeds = new float[m_Renderers.Count];
		for (int i = 0; i < m_Speeds.Length; i++)
			m_Speeds[i] = Random.Range(700, 1200) / 1000f;
	}

	protected void Update () {
		for (int i = 0; i < m_Renderers.Count; ++i)
		{
			Renderer it = m_Renderers[i];

			Vector3 position = it.transform.position;
			position.x -= Time.deltaTime * m_Speed * m_Speeds[i];

			float w = it.bounds.size.x * 0.5f;

			// A cloud wraps once its right edge, found from its half bounds width, passes the L
			// marker, and reappears half a width right of R.
			if (w + position.x < m_LPosition.x)
				position.x = m_RPosition.x + w;

			it.transform.position = position;
		}
	}
}
