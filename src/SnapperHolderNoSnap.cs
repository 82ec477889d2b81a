/*
 * Snapper holder whose object-only snap test rejects every snapper, for subclasses such as
 * SweetsMachine that snap objects in code.
 */
using UnityEngine;

public class SnapperHolderNoSnap : SnapperHolder
{
    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        return false;
    }
}
