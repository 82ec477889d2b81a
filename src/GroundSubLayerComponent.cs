/*
 * Computes the offset from m_Transform's local placement back to a base point, adds any
 * ObjectBottom offsets, then rotates the result by m_Transform's local Euler angles.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GroundSubLayerComponent : InteractableObject
{
    [SerializeField]
    protected Transform m_Transform;

    public Vector3 GetPositionDisplacement()
    {
        // With localPosition (0, 2, 0), no bottom offset and zero rotation, the result is (0, -2,
        // 0).
        Vector3 displacement = -m_Transform.localPosition;
        Run<ObjectBottom>(b =>
        {
            displacement += b.GetOffset();
        });
        Quaternion q = new Quaternion();
        q.eulerAngles = m_Transform.localEulerAngles;
        displacement = q * displacement;
        return displacement;
    }
    public Vector3 GetRotation()
    {
        return m_Transform.localEulerAngles;
    }
}
