/*
 * Drag model for a ship that lets it move only along x. Each frame adds the mouse's x movement
 * since the previous frame to the ship position. The result is clamped so the ship cannot pass its
 * initial x on the side opposite its sailing direction. The ship moves at most 15 units per
 * second. The per-frame mouse delta is stored as inertia on the parent ShipDynamicBehaviourModel
 * so that the sail-in and sail-out models can carry it on. Dragging farther than 1.5 from the
 * initial x asks the ship to sail out.
 */
using UnityEngine;

public class ShipDragPlacementModel : StandardStaticdraggingPlacementModel
{
    protected Vector3 m_PositionTarget;
    protected Vector3 m_Position;

    protected Vector3 m_PrevPosition; // for inertion

    public override void Construct()
    {
        base.Construct();
        m_Position = m_PositionTarget = GetTransform().position;
    }

    public override void InputActionDown(Vector2 worldPos, int index)
    {
        base.InputActionDown(worldPos, index);
        m_PrevPosition = m_StartDragPosition = worldPos;
    }

    protected override void ProcessMovement(Vector3 mousePosition, bool instant)
    {
        ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;

        Vector3 m = mousePosition - m_PrevPosition;
        m_PrevPosition = mousePosition;
        mov.SetInertion(m.x);

        // m_StartDragPosition is moved each frame, so dif is only this frame's movement; any part
        // of the target that MoveTowards does not reach is dropped next frame, because the target
        // is rebuilt from m_Position.
        Vector2 dif = (Vector2)mousePosition - m_StartDragPosition;
        m_StartDragPosition = mousePosition;

        m_PositionTarget = m_Position + new Vector3(dif.x, 0, 0);
        // For a right-going ship with initial x 0, dragging to x -0.3 is clamped to 0, so the ship
        // can only be pulled toward its exit side.
        if (mov.IsRightDirection())
        {
            m_PositionTarget.x = Mathf.Max(m_PositionTarget.x, mov.GetInitialPosition().x);
        }
        else
        {
            m_PositionTarget.x = Mathf.Min(m_PositionTarget.x, mov.GetInitialPosition().x);
        }

        m_Position = Vector3.MoveTowards(m_Position, m_PositionTarget, 15f * Time.deltaTime);
        GetTransform().position = m_Position;
        float sailed = Mathf.Abs(mov.GetInitialPosition().x - m_Position.x);
        RunChilds<ShipMoving>(s => s.Sailing(sailed));
        if (sailed > 1.5f)
        {
            RunChilds<ShipMoving>(s => s.SailOut());
        }
    }

    public override void InstantFinalization()
    {
        ShipDynamicBehaviourModel mov = (ShipDynamicBehaviourModel)m_Parent;
        mov.SetInertion(0);
        m_Parent.UnLockForced();
        mov.CreatePlacementModel("SailIn", string.Empty);
    }
}
