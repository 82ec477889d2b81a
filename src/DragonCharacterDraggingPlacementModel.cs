/*
 * A dragging placement model whose movement step only forwards to the input character dragging
 * base.
 */
using UnityEngine;

public class DragonCharacterDraggingPlacementModel : InputCharacterDraggingPlacementModel
{
	protected override void ProcessMovement(Vector3 mousePosition, bool instant)
	{
		base.ProcessMovement(mousePosition, instant);
	}
}
