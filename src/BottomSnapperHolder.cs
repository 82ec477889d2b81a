/*
 * Snapper holder whose snap transform name is a fixed string rather than the serialized field.
 */
using UnityEngine;

public class BottomSnapperHolder : SnapperHolder
{
    public override string GetSnapperHolderTransformName()
    {
        return "SHTransBottom";
    }
}
