/*
 * Checks every SnapperHolder in the scene and in Resources prefabs. It logs a warning for missing
 * parameters, for a null or empty snap transform list, and for each null entry in that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnapperHoldersTest : ObjectTestBase
{
    public override void Do()
    {
        List<SnapperHolder> components = GetAllComponents<SnapperHolder>();
        foreach(SnapperHolder p in components)
        {
            if(p.Parameters() == null)
            {
                Debug.LogWarning("Snapper holder dont have parameters name = " + p.name);
            }

            List<Transform> snaps = p.GetSnapTransforms();
            if(snaps == null || snaps.Count == 0)
            {
                Debug.LogWarning("Snapper holder dont have snap transforms name = " + p.name);
            }
            else
            {
                // Each null entry gives its own warning, so a holder with two empty slots logs
                // twice.
                foreach(Transform t in snaps)
                {
                    if(t == null)
                    {
                        Debug.LogWarning("Snapper holder entity is null name = " + p.name);
                    }
                }
            }
        }
        
    }

    
}
