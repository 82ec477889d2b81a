/*
 * Counts SVGRenderer components in the loaded scene and in Resources prefabs whose root has no
 * CharacterBase, then logs the total. While scanning, it logs a running tally for each prefab that
 * adds at least one renderer.
 */
using System.Collections.Generic;
using UnityEngine;

public class SvgTest : ObjectTestBase
{
    public override void Do(bool fix)
    {
        List<SVGImporter.SVGRenderer> components = GetAllComponentsOwn<SVGImporter.SVGRenderer>();
        int index = 0;
        foreach(SVGImporter.SVGRenderer p in components)
        {
            index++;
        }

        Debug.Log("         ... Svg in dynamic objects test. " + index +" svg renderers found");

    }



    protected List<T> GetAllComponentsOwn<T>() where T : Component
    {
        List<T> list = new List<T>();
        list.AddRange(GameObject.FindObjectsOfType<T>() as T[]);

        int index = 0;
        int index2 = 0;
        List<string> prefabs = GetListing(Application.dataPath + "/Resources/" + "Prefabs");
        foreach(string p in prefabs)
        {
            GameObject go = Resources.Load(p) as GameObject;
            // Prefabs with a CharacterBase on their root object are skipped entirely and do not
            // count toward index2.
            if(go.GetComponent<CharacterBase>() == null)
            {
                index2++;
                bool found = false;
                AdvancedMonoBehaviour.StaticRunChilds<T>(go.transform, (asset) =>
                {
                    found = true;
                    list.Add(asset);
                }, false);

                if(found)
                {
                    index++;
                    // Logs hits over non-character prefabs scanned so far, then the prefab name
                    // and the last renderer added; e.g. 3 / 7 means the third matching prefab
                    // among seven scanned.
                    Debug.Log("" + index + " / " + index2 + " " + go.name + "                      " + list[list.Count-1].name);
                }

            }
        }

        return list;
    }

}
