/*
 * Touching this object toggles the referenced ship's sails.
 */
using UnityEngine;

public class ShipSails : InteractableObject
{
    [SerializeField] protected ShipMoving m_Ship;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        m_Ship.OnSails();
    }
}
