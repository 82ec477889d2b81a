/*
 * Keeps this object on m_From and turns it about z toward m_To at a limited angular speed.
 */
using UnityEngine;

public class TwoTransformsRotator : MonoBehaviour
{
    [SerializeField]
    protected Transform m_From;
    [SerializeField]
    protected Transform m_To;
    [SerializeField]
    protected float m_AngleSpeed;

    void LateUpdate()
    {
        transform.position = m_From.position;

        Vector3 p = m_From.position;
        Vector3 q = m_To.position;

        float a = transform.localEulerAngles.z;
        // Angle is measured in degrees from +y toward +x. For example, a target straight to the
        // right gives 90, so the goal is 90, and a target straight up gives 0, so the goal is 180.
        float target = 180f - Angle(q - p);
        // MoveTowardsAngle takes the shorter way round and moves at most m_AngleSpeed degrees per
        // second.
        float t = Mathf.MoveTowardsAngle(a, target, Time.deltaTime * m_AngleSpeed);
        transform.localEulerAngles = new Vector3(0, 0, t);
    }

    public static float Angle(Vector2 p_vector2)
    {
        float angle;
        if (p_vector2.x < 0)
        {
            angle = Mathf.Atan2(p_vector2.x, p_vector2.y) * 180 / Mathf.PI;
        }
        else
        {
            angle = Mathf.Atan2(p_vector2.x, p_vector2.y) * 180 / Mathf.PI;
        }
        return angle;
    }
}
