/*
 * Copies the target's world position every frame in LateUpdate, after all Update calls have moved
 * it.
 */
using UnityEngine;

public class TrackPositionOfTransform : MonoBehaviour
{
	[SerializeField]
	protected Transform m_Transform;

    void LateUpdate()
    {
        transform.position = m_Transform.position;
    }
}
