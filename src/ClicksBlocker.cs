/*
 * An interactable whose press handler is empty, so the base ActionDown never runs.
 */
using UnityEngine;

public class ClicksBlocker : InteractableObject 
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // Do nothing
    }
}
