/*
 * Logs a warning for each Snapper in the scene or in a Resources prefab whose Parameters() returns
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnappersTest : ObjectTestBase
{
    public override void Do()
    {
        List<Snapper> components = GetAllComponents<Snapper>();
        foreach(Snapper p in components)
        {
            if(p.Parameters() == null)
            {
                Debug.LogWarning("Snapper don have parameters name = " + p.name);
            }
        }
        
    }

    
}
