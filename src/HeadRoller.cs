/*
 * Sways a transform's z rotation between two angles over time unless it is paused.
 */
using UnityEngine;

public class HeadRoller : InteractableObject
{
    [SerializeField] protected Transform m_Transform;
    [SerializeField] protected float m_AutoMin;
    [SerializeField] protected float m_AutoMax;
    [SerializeField] protected float m_S1Time;
    [SerializeField] protected float m_S2Time;

    protected bool m_Pause;

    public void Pause(bool p)
    {
        m_Pause = p;
    }

    void Update()
    {
        if (m_Pause)
            return;
        
        float t = Time.time;
        // The product of two sines stays within -1..1 and is mapped to 0..1 on the next line. For
        // example, min -10, max 10 and a product of 0 give 0.5 and an angle of 0.
        float v = Mathf.Sin(t * m_S1Time) * Mathf.Sin(t * m_S2Time);
        v = 0.5f + 0.5f * v;
        float d = m_AutoMax - m_AutoMin;
        float a = m_AutoMin + d * v;
        m_Transform.localEulerAngles = new Vector3(0f, 0f, a);
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Pause = false;
    }
}
