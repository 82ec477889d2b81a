/*
 * Tracks which of two doors are open and reports the combined state to SetState, which does
 * nothing here and is overridden by subclasses.
 */
using UnityEngine;

public class DoubleDoors: MonoBehaviour
{
    protected bool m_LeftO;
    protected bool m_RightO;

    public virtual void SetOpenedDoors(bool right, bool value)
    {
        if (right) {
            m_RightO = value;
        } else {
            m_LeftO = value;
        }

        // Both doors open gives Both, one open door gives that side, and none gives None.
        if (m_RightO) {
            if (m_LeftO) {
                SetState(ClosetDoubleDoorsState.Both);
            } else {
                SetState(ClosetDoubleDoorsState.Right);
            } 
        } else if (m_LeftO) {
            SetState(ClosetDoubleDoorsState.Left);
        } else {
            SetState(ClosetDoubleDoorsState.None);
        }
    }

    public virtual void SetState(ClosetDoubleDoorsState state)
    {
    }
}
