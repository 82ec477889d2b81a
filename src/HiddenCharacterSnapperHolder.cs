/*
 * A snap holder whose CanSnap always returns false, so no snapper passes this check.
 */
using UnityEngine;

public class HiddenCharacterSnapperHolder : SnapperHolderAnimation
{
    public override bool CanSnap(Snapper snapper)
    {
        return false;
    }
}
