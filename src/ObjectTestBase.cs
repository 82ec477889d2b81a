/*
 * Base class for content checks. Subclasses override one of the Do methods. The helpers gather
 * components of a type from the loaded scene and from every prefab found under the project's
 * Resources/Prefabs folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ObjectTestBase
{
    public virtual void Do()
    {

    }

    public virtual void Do(bool fix) { }

    /// <summary>
    /// Maps each listed accented letter, in upper and lower case, to its unaccented ASCII letter;
    /// all other characters pass through unchanged.
    /// </summary>
    protected string FixName(string t)
    {
        return t.Replace("ą", "a").
        Replace("č", "c").
        Replace("ę", "e").
        Replace("ė", "e").
        Replace("į", "i").
        Replace("š", "s").
        Replace("ų", "u").
        Replace("ū", "u").
        Replace("ž", "z").
        Replace("Ą", "A").
        Replace("Č", "C").
        Replace("Ę", "E").
        Replace("Ė", "E").
        Replace("Į", "I").
        Replace("Š", "S").
        Replace("Ų", "U").
        Replace("Ū", "U").
        Replace("Ž", "Z");
    }

    protected List<string> GetListing(string sDir)
    {
        List<string> list = new List<string>();
        GetListing(sDir,list);
        return list;
    }
    
    /// <summary>
    /// Recursive walk. Any exception ends the walk at that level without reporting it, and keeps
    /// what was already listed.
    /// </summary>
    private void GetListing(string sDir, List<string> list)
    {
        try
        {
            foreach (string f in Directory.GetFiles(sDir))
			{
				if (f.EndsWith(".prefab"))
				{
					// Keeps the path from the first "Prefabs" onward without the extension, e.g.
					// .../Resources/Prefabs/Cars/Red.prefab becomes Prefabs/Cars/Red, a path
					// relative to Resources.
					int index = f.IndexOf("Prefabs");
                    string fn = f.Substring(index, f.Length - index);
					fn = fn.Replace(".prefab", string.Empty);
                    list.Add(fn);
                    
                }
			}

			foreach (string d in Directory.GetDirectories(sDir))
			{
				GetListing(d, list);
			}
        }
        catch(Exception)
        {
            
        }

    }

    protected List<T> GetAllComponents<T>() where T : Component
    {
        List<T> list = new List<T>();
        // Scene instances and prefab assets share one list, so a component can appear once per
        // scene instance and once more for its prefab.
        list.AddRange(GameObject.FindObjectsOfType<T>() as T[]);

        List<string> prefabs = GetListing(Application.dataPath + "/Resources/" + "Prefabs");
        foreach (string p in prefabs)
        {
            GameObject go = Resources.Load(p) as GameObject;

            AdvancedMonoBehaviour.StaticRunChilds<T>(go.transform, (asset) =>
            {
                list.Add(asset);
            }, false);
        }


        return list;
    }

}
