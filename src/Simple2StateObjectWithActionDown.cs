/*
 * Flips the on/off state on every press and does not pass it as silent.
 */
using UnityEngine;

public class Simple2StateObjectWithActionDown : Simple2StatesObject
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        SetOn(!m_On, false);
    }
}
