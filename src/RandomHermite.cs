/*
 * Produces a smoothly wandering value by evaluating Geometry.Hermite3D over four control points
 * with random heights in 0..1 and random x gaps between min and max. A time cursor is kept between
 * the second and third points. When AddTime pushes it past the third point, the window slides
 * along by one point, and GetPosition reads the curve's y at the cursor.
 */
using UnityEngine;

public class RandomHermite
{
	private float m_Min;
	private float m_Max;
	private float m_Time;
	private Vector3[] m_Position;

	public RandomHermite(float min, float max)
	{
		m_Min = min;
		m_Max = max;
		m_Position = new Vector3[4];

		float x = 0f;
		for (int i = 0; i < m_Position.Length; i++)
		{
			m_Position[i].x = x;
			x += Random.Range(m_Min, m_Max);
			m_Position[i].y = Random.Range(0f, 1f);
			m_Position[i].z = 0f;
		}

		m_Time = m_Position[1].x + (m_Position[2].x - m_Position[1].x) * Random.Range(0f, 1f);
	}

	public void AddTime(float add)
	{
		m_Time += add;
		if (m_Time > m_Position[2].x)
		{
			// Every x moves back by the first gap, and m_Time moves by the same amount, so the
			// cursor keeps its place on the curve. For example, x values 0, 2, 5, 6 with time 5.5
			// become 0, 3, 4, 4 + r with time 3.5, where r is the new random gap.
			float shift = m_Position[1].x - m_Position[0].x;
			for (int i = 0; i < m_Position.Length - 1; i++)
			{
				m_Position[i].y = m_Position[i + 1].y;
				m_Position[i].x = m_Position[i + 1].x - shift;
			}

			int last = m_Position.Length - 1;
			m_Position[last].x = m_Position[last - 1].x + Random.Range(m_Min, m_Max);
			m_Position[last].y = Random.Range(0f, 1f);

			m_Time -= shift;
		}
	}

	public float GetPosition()
	{
		float elapsed = m_Time - m_Position[1].x;
		float segment = m_Position[2].x - m_Position[1].x;
		// t is the cursor's fraction of the middle segment: 0 at the second point and 1 at the
		// third.
		float t = elapsed / segment;
		return Geometry.Hermite3D(m_Position, 0, t, 0.05f, 0.5f).y;
	}
}
