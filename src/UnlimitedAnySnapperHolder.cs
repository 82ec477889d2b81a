/*
 * Accepts any snapper whose object is not a character, ignoring the tag and name lists.
 */
using UnityEngine;

public class UnlimitedAnySnapperHolder : WidthUnlimitedSnapperHolder
{
    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        return snapper.GetParentObject().GetComponent<CharacterBase>() == null;
    }
}
