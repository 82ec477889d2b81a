/*
 * Base placement model that passes input down, stay and up to InteractableObject components
 * through Run.
 */
using UnityEngine;

public class StandardStaticPlacementModelBase : PlacementModelBase
{
    public override void InputActionDown(Vector2 worldPos, int index)
    {
        Run<InteractableObject>(c => c.ActionDown(worldPos, index));
    }

    public override void InputActionStay(Vector2 worldPos)
    {
        Run<InteractableObject>(c => c.ActionStay(worldPos));
    }

    public override void InputActionUp(Vector2 worldPos)
    {
        Run<InteractableObject>(c => c.ActionUp(worldPos));
    }
}
