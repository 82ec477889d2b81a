/*
 * Doors whose open state is saved and loaded as a single bool.
 */
using UnityEngine;

public class YetiDoors : PlaygroundDoors
{
    public override void ApplyState(StateMicroSaveData data)
    {
        var d = (BoolMicroSaveData)data;
        // Only the field is set here. Refresh applies it to the doors.
        m_On = d.ValueB;
    }

    public override StateMicroSaveData GetState()
    {
        return new BoolMicroSaveData
        {
            ValueB = m_On
        };
    }

    public override bool Refresh(bool silent)
    {
        SetOn(m_On, silent);
        // Returns the state that was just applied.
        return m_On;
    }
}
