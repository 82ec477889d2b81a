/*
 * Forces a fixed world rotation in LateUpdate, after parent motion and animation each frame.
 */
using UnityEngine;

public class KeepStableRotation : MonoBehaviour 
{
    public Vector3 m_Rotation = new Vector3();

    void LateUpdate()
    {
        transform.eulerAngles = m_Rotation;
    }
}
