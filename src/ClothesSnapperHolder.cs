/*
 * Snap holder that, on top of the base checks, accepts only objects that carry a Clothes
 * component, and takes a snapped item out of its packed form.
 */
using UnityEngine;

public class ClothesSnapperHolder : SnapperHolder
{
    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        if (!base.CanSnapOnlyObjectTest(snapper))
        {
            return false;
        }
        return snapper.GetComponent<Clothes>() != null;
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        snapper.Run<Clothes>(c => c.EnablePackedObject(false));
    }
}
