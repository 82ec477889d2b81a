/*
 * Holder with per-name placement overrides. The first entry whose name equals a snapper's
 * GameObject name supplies its position and rotation. Other snappers fall back to the base
 * position and their own rotation offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnapperHolderCustomRotation : SnapperHolder
{
    [System.Serializable]
    public struct SnappedObject
    {
        public string name;
        public Vector3 offset;
        public Vector3 rotation;
    }

    public List<SnappedObject> m_SnappedObjectsData = new List<SnappedObject>();

    public override Vector3 GetSnapPosition(Snapper snapper, int freeSpot)
    {
        foreach(SnappedObject t in m_SnappedObjectsData)
        {
            if(snapper.name == t.name)
            {
                // Named matches ignore freeSpot, so two snappers with the same name get the same
                // position.
                return t.offset;
            }
        }
        return base.GetSnapPosition(snapper, freeSpot);
    }
    public override Vector3 GetSnapRotation(Snapper snapper)
    {
        foreach (SnappedObject t in m_SnappedObjectsData)
        {
            if (snapper.name == t.name)
            {
                return t.rotation;
            }
        }
        // Without a match, the snapper's own rotation offset for this holder is used.
        return snapper.GetRotationOffset(this);
    }
}
