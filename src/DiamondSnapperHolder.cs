/*
 * Snap holder that accepts an object only if it carries a Diamond component.
 */
using UnityEngine;

public class DiamondSnapperHolder : SnapperHolder
{
    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        return snapper.GetComponent<Diamond>() != null;
    }
}
