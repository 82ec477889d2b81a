/*
 * Spins a child transform around z. Dragging sideways sets the spin per frame, and once released
 * the spin decays toward a slow idle speed, so the toy keeps turning.
 */
using UnityEngine;

public class BabyBedToys : InteractableObject
{
    [SerializeField] protected Transform m_Rotator;

    protected float m_IdleSpeed = 0.2f;
    protected Vector3 m_Position;
    protected float m_Dif;

    protected override void Init()
    {
        base.Init();

        m_Dif = m_IdleSpeed;
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        m_Position = mousePosition;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        Vector3 dif = mousePosition - m_Position;
        m_Position = mousePosition;

        // Horizontal movement since the last call, times 60 and capped at 20 degrees: dx 0.1 gives
        // 6 and dx 0.5 gives 20, with the sign following the drag direction.
        m_Dif = Mathf.Sign(dif.x) * Mathf.Clamp(Mathf.Abs(dif.x) * 60f, 0f, 20f);

        Vector3 nestedAngles = m_Rotator.localEulerAngles;
        nestedAngles.z += m_Dif;
        m_Rotator.localEulerAngles = nestedAngles;
    }

    protected void Update()
    {
        if (!m_Pressed)
        {
            if (m_Dif > m_IdleSpeed)
            {
                // The decay is frame-rate independent at a factor of 0.975 per 1/60 s, so 20 falls
                // to about 4.4 after one second; the floor then holds it at the idle speed.
                m_Dif *= Mathf.Pow(0.975f, Time.deltaTime * 60f);
                m_Dif = Mathf.Max(m_Dif, m_IdleSpeed);
            }
            else if (m_Dif < -m_IdleSpeed)
            {
                // Reverse spin decays faster and settles at minus the idle speed, so it keeps
                // turning backwards; values inside the idle band are left unchanged.
                m_Dif *= Mathf.Pow(0.95f, Time.deltaTime * 60f);
                m_Dif = Mathf.Min(m_Dif, -m_IdleSpeed);
            }

            Vector3 nestedAngles = m_Rotator.localEulerAngles;
            nestedAngles.z += m_Dif;
            m_Rotator.localEulerAngles = nestedAngles;
        }
    }
}
