/*
 * A character drag placement model whose movement step only defers to the base implementation.
 */
using UnityEngine;

public class VerletCharacterDragPlacementModel : InputCharacterDraggingPlacementModel
{
    protected override void ProcessMovement(Vector3 mousePosition, bool instant)
    {
        base.ProcessMovement(mousePosition, instant);
	}
}
