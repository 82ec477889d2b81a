/*
 * Drag placement for Verlet objects: the dragged transform follows the pointer by incremental
 * deltas, and the camera target is kept within a set distance of an origin.
 */
using UnityEngine;

/// <summary>
/// Carries the origin transform and the maximum distance the camera target may be from it.
/// </summary>
public class VerletDraggingPlacementModelParams : PlacementModelBaseParams
{
    public Transform m_Origin;
    public float m_Distance;
    public VerletDraggingPlacementModelParams(Transform o, float d)
    {
        m_Origin = o;
        m_Distance = d;
    }
}

public class VerletDraggingPlacementModel : StandardDraggingPlacementModel
{
    public override void Construct()
    {
        var d = (DraggingPlaceModelParams)m_Parameters;
        // The lock key includes the finger index, so different fingers lock separate sessions.
        m_Parent.LockBySession("Drag_Input_" + d.FingerIndex);
    }

    public override void InputActionDown(Vector2 worldPos, int index)
    {
        var logName = "Drag_" + AdvancedTime.Instance.GetFrame().ToString() + "_" + GetDragTypeString();
        m_DragParent = CreateDragParent(logName);

        m_StartDragPosition = worldPos;

        Run((InteractableObject i) =>
        {
            i.ActionDown(worldPos, index);
        });
    }

    protected override void ProcessMovement(Vector3 mousePosition, bool instant)
    {
        Vector2 p = mousePosition;

        Vector2 distance = p - m_StartDragPosition;
        // Storing the new point makes each call apply only the movement since the previous call.
        m_StartDragPosition = p;

        Vector3 worldPosition = GetTransform().position + (Vector3)distance;

        GetTransform().position = worldPosition;
    }

    /// <summary>
    /// This override is empty, so nothing is destroyed by this model.
    /// </summary>
    protected override void DestroyDragObject()
    {

    }


    protected override void MoveCamera(Vector3 worldPos)
    {
        if (m_CtrParameters is VerletDraggingPlacementModelParams)
        {
            var v = (VerletDraggingPlacementModelParams)m_CtrParameters;

            Vector2 delta = worldPos - v.m_Origin.position;
            // For example, origin (0,0), distance 5 and worldPos (6,8) give a delta of length 10,
            // so the target becomes (3,4) and keeps worldPos's z.
            if (delta.magnitude > v.m_Distance)
            {
                worldPos = (v.m_Origin.position + (Vector3)(delta.normalized * v.m_Distance)).SetZ(worldPos.z);
            }
        }
        base.MoveCamera(worldPos);
    }
}
