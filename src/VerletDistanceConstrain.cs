/*
 * Keeps two Verlet points at their starting distance, times a scale. Each call pushes or pulls the
 * movable ends along the line between them. m_Tensile sets how strongly they move.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VerletDistanceConstrain : VerletConstrain
{
    [SerializeField]
    public Transform m_TA;
    [SerializeField]
    public Transform m_TB;

    [SerializeField]
    public float m_Tensile = 1;

    [SerializeField]
    public bool m_AcceptControllable = false;

    protected VerletAtom m_A;
    protected VerletAtom m_B;

    protected float m_Distance;

    public override void Awake()
    {
        m_A = m_TA.GetComponent<VerletAtom>();
        m_B = m_TB.GetComponent<VerletAtom>();

        // The rest length is fixed at the distance measured when Awake runs.
        m_Distance = Vector2.Distance(m_A.transform.position, m_B.transform.position);
    }


    public override void FixedProcess(float scale)
    {
        Vector2 delta = m_A.Position - m_B.Position;
        float deltaLength = delta.magnitude;
        float dif = deltaLength - m_Distance * scale;

        // Gaps within 0.001 of the rest length are left alone.
        if (dif > 0.001f || dif < -0.001f)
        {
            // With points 2 apart, a rest length of 1.5, scale 1 and tensile 0.9, each movable end
            // moves 0.45 toward the other.
            delta *= dif * m_Tensile / deltaLength;

            // A pinned end moves only when m_AcceptControllable is set and that end is
            // Controllable.
            if (!m_A.Stable || (m_AcceptControllable && m_A.Controllable))
            {
                m_A.Position -= delta;
            }

            if (!m_B.Stable || (m_AcceptControllable && m_B.Controllable))
            {
                m_B.Position += delta;
            }
        }
    }
}
