/*
 * Keeps the distance between two atoms within min and max, each multiplied by scale, by moving the
 * atoms along the line between them.
 */
using UnityEngine;

public class VerletMinMaxDistanceConstrain : VerletDistanceConstrain
{
	[SerializeField]
	protected float m_Min;
	[SerializeField]
	protected float m_Max;

	public override void FixedProcess(float scale)
	{
		Vector2 d = m_A.Position - m_B.Position;
		float distance = d.magnitude;

		if (distance < m_Min * scale || distance > m_Max * scale)
		{
			// dist is the excess over max, or the negative shortfall under min. With tensile 0.5
			// each atom covers half, so a distance of 3 with max 2 moves both atoms 0.5 closer.
			float dist = distance - (m_Max * scale);

			if (distance < m_Min * scale)
			{
				dist = distance - (m_Min * scale);
			}

			d *= dist * m_Tensile / distance;

			// A stable atom stays put unless the constraint accepts controllable atoms and this
			// atom is controllable.
			if (!m_A.Stable || (m_AcceptControllable && m_A.Controllable))
			{
				m_A.Position -= d;
			}

			if (!m_B.Stable || (m_AcceptControllable && m_B.Controllable))
			{
				m_B.Position += d;
			}
		}
	}
}
