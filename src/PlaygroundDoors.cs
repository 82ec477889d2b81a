/*
 * Doors that toggle their open state, with animation, on every pointer press.
 */
using DG.Tweening;
using UnityEngine;

public class PlaygroundDoors : AnimatedDoors
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition,index);
        SetOn(!m_On, false);
    }
}
