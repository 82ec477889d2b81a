/*
 * Forwards every pointer event this collider receives to each InteractableObject in m_Parent, in
 * array order, so one child collider can drive several parent objects.
 */
using UnityEngine;

public class ChildCollider : InteractableObject
{
    /// <summary>
    /// Each entry must be set; a null entry throws when any action is forwarded.
    /// </summary>
    public InteractableObject[] m_Parent;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        for (int i = 0; i < m_Parent.Length; i++)
        {
            m_Parent[i].ActionDown(mousePosition,index);
        }
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        for (int i = 0; i < m_Parent.Length; i++)
        {
            m_Parent[i].ActionStay(mousePosition);
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        for (int i = 0; i < m_Parent.Length; i++)
        {
            m_Parent[i].ActionUp(mousePosition);
        }
    }
}
