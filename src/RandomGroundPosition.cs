/*
 * Picks random points inside a box centred at the object's position plus m_Center, m_Width wide
 * and m_Height tall. In the editor it draws the box's half-extents as an orange cross.
 */
using UnityEngine;

public class RandomGroundPosition : MonoBehaviour 
{
    public Vector3 m_Center = new Vector3();
    public float m_Width;
    public float m_Height = 0.5f;

    public float GetRandomHeight(float hitpointY)
    {
		// The top of the range is capped at the hit point. With y 0, centre y 1 and height 0.5 the
		// range is 0.75 to 1.25, and a hitpointY of 1.0 narrows it to 0.75 to 1.0.
		float maxW = transform.position.y + m_Center.y + m_Height/2.0f;

		if (hitpointY < maxW)
        {
            maxW = hitpointY;
        }
        float minW = transform.position.y + m_Center.y - m_Height / 2.0f;
        return Random.Range(minW, maxW);
    }

    public float GetRandomHeight()
    {
        float maxW = transform.position.y + m_Center.y + m_Height / 2.0f;

        float minW = transform.position.y + m_Center.y - m_Height / 2.0f;
        return Random.Range(minW, maxW);
    }

    public float GetRandomWidth()
    {
        float maxW = transform.position.x + m_Center.x + m_Width / 2.0f;
        float minW = transform.position.x + m_Center.x - m_Width / 2.0f;
        return Random.Range(minW, maxW);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1f, 0.5f, 0f, 1f);
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center + Vector3.up * m_Height / 2);
		Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center - Vector3.up * m_Height / 2);
		Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center + Vector3.right * m_Width / 2);
        Gizmos.DrawLine(transform.position + m_Center, transform.position + m_Center - Vector3.right * m_Width / 2);
    }
}
