/*
 * An instance creator whose press handler is empty, so presses skip the base ActionDown.
 */
using UnityEngine;

public class CrystalsIC : ObjectInstanceCreator
{
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // do nothing
    }
}
