/*
 * Fixed position that captures its local position and registers for hub ordering once it is ready.
 * It can later restore that local position as its game position. The empty ResetState override
 * skips PositionBase's reset and unregistering.
 */
using UnityEngine;

public class StaticPosition : PositionBase
{
    protected Vector3 m_LocalPosition;
    protected bool m_Ready;

    protected override void Init()
    {
        base.Init();
        MakeReady();
    }

    protected void MakeReady()
    {
        m_Ready = true;
        m_LocalPosition = transform.localPosition;
        RegisterToOrdering();
    }

    public override void ResetState()
    {
    }

    public void RefreshByLocalPosition()
    {
        // Readying here covers a call that comes before Init has run.
        if (!m_Ready)
        {
            MakeReady();
        }

        transform.localPosition = m_LocalPosition;
        SetGamePosition(transform.position);
    }
}
