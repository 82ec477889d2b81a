/*
 * Keeps an object idle at its local position. Construct records that position and registers the
 * object's DynamicPosition for ordering, and Destruct unregisters it. RefreshByLocalPosition
 * reapplies the recorded position and reports the world result to DynamicPosition.
 * MoveToLocalPosition reapplies it after leaving the ordering.
 */
using UnityEngine;

public class StandardIdlePlacementModel : StandardDynamicPlacementModel
{
    protected Vector3 m_LocalPosition;

    public override void Construct()
    {
        base.Construct();
        RegisterToOrdering();
    }

    public void RefreshByLocalPosition()
    {
        GetTransform().localPosition = m_LocalPosition;
        var pos = GetTransform().position;
        m_Parent.GetComponent<DynamicPosition>().SetGamePosition(pos);
    }

    public override void Destruct()
    {
        base.Destruct();
        m_Parent.GetComponent<DynamicPosition>().UnregisterFromOrdering();
    }

    public void MoveToLocalPosition()
    {
        m_Parent.GetComponent<DynamicPosition>().UnregisterFromOrdering();
        GetTransform().localPosition = m_LocalPosition;
    }

    public void RegisterToOrdering()
    {
        // This snapshot is the value both restore methods later reapply.
        m_LocalPosition = GetTransform().localPosition;
        m_Parent.GetComponent<DynamicPosition>().RegisterToOrdering();
    }
}
