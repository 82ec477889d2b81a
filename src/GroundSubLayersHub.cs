/*
 * Holds an ordered list of ground sub-layers, registers itself with each of them at Start, and
 * reports which layers follow a given one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GroundSubLayersHub : MonoBehaviour
{
    [SerializeField]
    protected List<GroundSubLayer> m_Layers;


    protected void Start()
    {
        foreach (var m in m_Layers)
            m.SetHub(this);
    }
    public List<GroundSubLayer> GetPossibleDownTownLayers(GroundSubLayer g)
    {
        var l = new List<GroundSubLayer>();
        // Layers after g are collected in list order; for layers [A, B, C] and g = B the result is
        // [C], and a g that is not in the list gives an empty list.
        bool passFound = false;
        foreach (var s in m_Layers)
        {
            if(passFound)
                l.Add(s);
            if (s == g)
                passFound = true;
        }
        return l;
    }
    public List<GroundSubLayer> GetLayers()
    {
        return m_Layers;
    }
}
