/*
 * Three placement models for objects that stay where they are or only pass input on. The
 * pass-input model locks its parent under a per-finger session key when constructed. It forwards
 * press and hold input to InteractableObject components and records the last point. On release it
 * unlocks the same key, asks the behaviour model for a "PostDrag" model, then forwards the
 * release. The static dragging model drags the object itself, and the by-pass model only reports
 * that input goes to the camera.
 */
using System;
using UnityEngine;

#region StaticPassInput

public class StandardPassInputPlacementModel : StandardDynamicPlacementModel
{
    protected Vector2 m_Position;

    public override void Construct()
    {
        // The cast assumes the parameters are DraggingPlaceModelParams; Finalization rebuilds the
        // same "Drag_Input_" plus finger string, so lock and unlock keys match.
        DraggingPlaceModelParams p = (DraggingPlaceModelParams) m_Parameters;
        m_Parent.LockBySession("Drag_Input_" + p.FingerIndex);
    }
    
    public override void InputActionDown(Vector2 worldPos, int index)
    {
        // The last point is kept so InstantFinalization can finish where the finger last was when
        // no release event arrives.
        m_Position = worldPos;
        this.Run<InteractableObject>(c => c.ActionDown(worldPos, index));
    }

    public override void InputActionStay(Vector2 worldPos)
    {
        m_Position = worldPos;
 
        this.Run<InteractableObject>(c => c.ActionStay(worldPos));

    }

    public override void InputActionUp(Vector2 worldPos)
    {
        Finalization(worldPos);
    }

    protected
    void
    Finalization(Vector2 worldPos)
    {
        DraggingPlaceModelParams p = (DraggingPlaceModelParams) m_Parameters;
        m_Parent.UnLockBySession("Drag_Input_" + p.FingerIndex);
        // The "PostDrag" model is requested before ActionUp reaches the interactables.
        this.Run<BehaviourModelBase>(c => c.CreatePlacementModel("PostDrag", String.Empty));
        this.Run<InteractableObject>(c => c.ActionUp(worldPos));
    }

    public override void InstantFinalization()
    {
        Finalization(m_Position);
        // After finishing, the parent's current model, possibly the one just requested, is
        // finished at once too, so an instant finish leaves no model mid-way.
        PlacementModelBase pm = m_Parent.GetCurModel();
        if (pm != null)
            pm.InstantFinalization();
    }
}
#endregion

#region StaticDragging

public class StandardStaticdraggingPlacementModel : StandardDraggingPlacementModel
{
    #region draggingPlacement methods

    protected override GameObject CreateDragParent(string type)
    {
        // The drag parent is the object's own GameObject, so dragging moves it in place.
        return GetTransform().gameObject;
    }
    #endregion

    #region Static methods
    
    public override void InputActionDown(Vector2 worldPos, int index)
    {
        this        .Run<InteractableObject>(c => c.ActionDown(worldPos, index));
    }

    /// <summary>
    /// Overridden empty so that none of the base implementation runs.
    /// </summary>
    protected override void RegisterInputDragging()
    {
    }

    /// <summary>
    /// Empty for the same reason: the dragged object is the object itself and must not be
    /// destroyed.
    /// </summary>
    protected override void DestroyDragObject()
    {
    }
    #endregion
}
#endregion

#region StaticByPass

public class StandardStaticByPassPlacementModel : StandardStaticPlacementModelBase
{
    public override bool ByPassToCamera()
    {
        return true;
    }
}
#endregion
