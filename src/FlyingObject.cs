/*
 * Movable object that, when dropped with no Up event attached, parents itself to the first surface
 * in m_Mask below its bottom centre. It keeps its dropped x and y and takes only a new depth.
 */
using UnityEngine;

public class FlyingObject : MovingObject
{
    public LayerMask m_Mask;
    public override void ActionUp(Vector3 mousePosition)
    {
        // Both branches run the base release; grounding happens only when there is no Up event.
        if(HasEvent(ActionType.Up))
        {
            base.ActionUp(mousePosition);
        }
        else
        {
            base.ActionUp(mousePosition);
            SetParentOnGround();
        }
    }

    void SetParentOnGround()
    {
        // Casts straight down up to 100 units. With no hit, the parent and position are left
        // unchanged.
        RaycastHit2D groundHit = Physics2D.Raycast((m_Bottom.GetCenterPoint()), -Vector2.up, 100, m_Mask);
        if(groundHit.transform != null)
        {
            transform.SetParent(groundHit.transform);
            // Only z changes: the ordered z for the Idle layer on this floor, plus the ground's z.
            transform.position = GetOrderedPosition(groundHit.point, ZLayer.Idle, m_Floor) + new Vector3(0, 0, groundHit.transform.position.z);
        }
    }

    public override Vector3 GetOrderedPosition(Vector3 v, ZLayer layer, int floor)
    {
        Vector3 orderedPosition = base.GetOrderedPosition(v, layer, floor);
        // The overridden x and y keep the current position, so ordering affects depth alone.
        orderedPosition.x = transform.position.x;
        orderedPosition.y = transform.position.y;
        return orderedPosition;
    }
}
