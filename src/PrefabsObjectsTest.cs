/*
 * Clears the inherited id and name records, then runs the inherited prefab check on each prefab
 * path under Resources/Prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabsObjectsTest : ObjectTest
{
    public override void Do()
    {
        
        m_Ids.Clear();
        m_Names.Clear();
        
        
        List<string> prefabs = GetListing(Application.dataPath + "/Resources/" + "Prefabs");
        foreach(string p in prefabs)
        {
          TestPrefabInResources(p);
        }
        
    }


}
