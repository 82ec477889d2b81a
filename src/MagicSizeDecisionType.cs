/*
 * Size effect stored as a step clamped to -1..1 and shown through DynamicScaler as a scale of
 * 0.75, 1 or 1.25. It is saved as integer text; restoring applies the scale at speed 0.1 instead
 * of the speed 2 used when an effect is added.
 */
using UnityEngine;
using System;

public class MagicSizeDecisionType : DecisionTypeBase
{
    protected int m_Size;

    public void AddSizeEffect(int size)
    {
        // Effects accumulate but saturate, e.g. two +1 effects leave the step at 1 and the scale
        // at 1.25.
        m_Size = Mathf.Clamp(m_Size + size, -1, 1);
        m_Parent.Run<DynamicScaler>(s =>
        {
            s.SetScale(1.0f + m_Size * 0.25f, 2.0f);
        });
    }

    public override void ResetState()
    {
        m_Size = 0;
    }

    public int GetSizeEffect()
    {
        return m_Size;
    }

    public override string GetState()
    {
        return m_Size.ToString();
    }

    public override void ApplyState(string data)
    {
        m_Size = Int32.Parse(data);
        m_Parent.Run<DynamicScaler>(s =>
        {
            s.SetScale(1.0f + m_Size * 0.25f, 0.1f);
        });
    }
}
