/*
 * Adds per-axis speeds, in degrees per second, to its own copy of the Euler angles, starting from
 * the rotation the object had at Start.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float m_SpeedY = 50;
    public float m_SpeedX = 0;
    public float m_SpeedZ = 0;

	Vector3 m_Angle;

	private void Start()
	{
		m_Angle = transform.eulerAngles;
	}

	void Update ()
	{
		m_Angle.y += Time.deltaTime * m_SpeedY;
        m_Angle.x += Time.deltaTime * m_SpeedX;
        m_Angle.z += Time.deltaTime * m_SpeedZ;

        transform.eulerAngles = m_Angle;
	}
}
