/*
 * Fixed-point value from 0 to m_Max that moves toward a target at a constant rate, crossing the
 * full range in m_Time seconds. For example, with a max of 100000 and a time of 0.5, a 0.02 s
 * frame moves 4000 units, which is 0.04 of the range. Get returns the 0..1 fraction.
 */
using UnityEngine;

public class IntervalMover
{
    protected int m_Max;
    protected int m_Cur;
    protected int m_Target;
    protected float m_Time;

    public IntervalMover(int max, float t)
    {
        m_Cur = m_Target = m_Max = max;
        SetTime(t);
    }

    public void SetTime(float t)
    {
        m_Time = t;
    }

    public void SetInitial(float vf)
    {
        // Rounds to the nearest step and clamps, so inputs outside 0..1 are limited to the range.
        int v = (int)(vf * m_Max + 0.5f);
        m_Cur = m_Target = Mathf.Clamp(v, 0, m_Max);
    }

    public void Set(float vf)
    {
        int v = (int)(vf * m_Max + 0.5f);
        m_Target = Mathf.Clamp(v, 0, m_Max);
    }

    public bool Move(float delta)
    {
        if(m_Cur != m_Target)
        {
            // The step is truncated to a whole number and then capped at the remaining distance,
            // so the value never overshoots the target.
            int s = (int)(m_Max * delta / m_Time);

            int dif = m_Cur - m_Target;

            if (dif < 0)
                dif = -dif;

            if (s > dif)
                s = dif;

            if (m_Cur > m_Target)
                s = -s;

            m_Cur += s;

            return true;
        }

        return false;
    }

    public float Get()
    {
        return (float)m_Cur / m_Max;
    }

    public int GetInt()
    {
        return m_Cur;
    }

    /// <summary>
    /// Returns the raw step count, not a 0..1 fraction.
    /// </summary>
    public float GetTarget()
    {
        return m_Target;
    }
}
