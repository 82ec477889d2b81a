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

    protected override Vector3 GetSnapPosition(Snapper snapper, int freeSpot)
    {
        foreach(SnappedObject t in m_SnappedObjectsData)
        {
            if(snapper.name == t.name)
            {
                return t.offset;
            }
        }
        return base.GetSnapPosition(snapper, freeSpot);
    }
    protected override Vector3 GetSnapRotation(Snapper snapper)
    {
        foreach (SnappedObject t in m_SnappedObjectsData)
        {
            if (snapper.name == t.name)
            {
                return t.rotation;
            }
        }
        return snapper.GetRotationOffset();
    }
}
