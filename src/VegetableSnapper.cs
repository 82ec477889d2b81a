/*
 * Adds a z rotation in [-20, 20) from the hash code to the base offset; for example, a hash of 57
 * gives -3.
 */
using UnityEngine;

public class VegetableSnapper : Snapper
{
    protected Vector3 GetParametricRotation() {
        float z = (Mathf.Abs((float)GetHashCode()) % 40f) - 20f;
        return new Vector3(0, 0, z);
    }

    public override Vector3 GetRotationOffset(SnapperHolder snapperHolder) {
        return base.GetRotationOffset(snapperHolder) + GetParametricRotation();
    }
}
