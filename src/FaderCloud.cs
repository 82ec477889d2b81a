/*
 * Spins the object about z at a random 10–40 degrees per second, chosen at start, keeping its
 * starting x and y angles.
 */
using UnityEngine;
public class FaderCloud : MonoBehaviour
{
    protected Vector3 m_Rotation;
    protected float m_Mul;

    private void Start()
    {
        // The angles are kept in a field and advanced there, instead of being read back from the
        // transform each frame.
        m_Rotation = transform.localEulerAngles;
        m_Mul = Random.Range(10f, 40f);
    }

    private void Update()
    {
        m_Rotation.z += Time.deltaTime * m_Mul;
        transform.localEulerAngles = m_Rotation;
    }
}
