/*
 * Logs a warning for every PhysicsCapsule in the scene or in a Resources prefab whose GetA or GetB
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhysicsTest : ObjectTestBase
{
    public override void Do()
    {
        List<PhysicsCapsule> components = GetAllComponents<PhysicsCapsule>();
        foreach(PhysicsCapsule p in components)
        {
            if(p.GetA() == null || p.GetB() == null)
            {
                Debug.LogWarning("Physics capsule a or b == null" + p.name);
            }
        }
        
    }

    
}
