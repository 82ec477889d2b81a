/*
 * Drag model that keeps the laser tethered to the parent it had when dragging began. Movement is
 * clamped to 2 units from that parent in the XY plane, and the camera follows only within 5 units
 * of it. The parent is restored on Destruct.
 */
using UnityEngine;

public class LaserDragPlacementModel : StandardStaticdraggingPlacementModel
{
    protected Transform m_PrevParent;

    public override void Construct()
    {
        // Read before base.Construct runs, so it holds the parent from before the drag.
        m_PrevParent = GetTransform().parent;
        base.Construct();
    }

    public override void Destruct()
    {         
        base.Destruct();
        GetTransform().parent = m_PrevParent;
    }

    protected override void RegisterInputDragging()
    {
    }

    protected override void ProcessMovement(Vector3 mousePosition, bool instant)
    {
        base.ProcessMovement(mousePosition, instant);
        Vector3 dif = mousePosition - m_PrevParent.position;
        dif.z = 0;
        // Example: a pointer 3 units right of the parent places the laser 2 units right of it.
        Vector3 newDif = Vector2.ClampMagnitude(dif, 2);
        GetTransform().position = m_PrevParent.position + newDif;
    }

    protected override void MoveCamera(Vector3 worldPos)
    {
        if (((Vector2)(worldPos - m_PrevParent.position)).magnitude < 5f)
        {
            base.MoveCamera(worldPos);
        }
    }
}
