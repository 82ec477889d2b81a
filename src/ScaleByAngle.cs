/*
 * Shrinks the object as its forward direction, turned by a random integer yaw from -20 to 19
 * degrees, moves away from the camera's forward direction.
 */
using UnityEngine;

public class ScaleByAngle : MonoBehaviour
{
    float m_Offset;

    private void Start()
    {
        m_Offset = Random.Range(-20,20);
    }

    private void Update()
    {
        float angle = Vector3.Angle(CameraControll.Instance.GetCamera().transform.forward, Quaternion.Euler(0f, m_Offset, 0f) * transform.forward);

        // Scale stays 1 up to 2 degrees, then 2/angle; e.g. 40 degrees gives 0.05.
        transform.localScale = Vector3.one / Mathf.Clamp((angle / 2f), 1f, 180f);
    }
}
