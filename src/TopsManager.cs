/*
 * Singleton that shows the m_Tops objects while at least one key requests them and hides them when
 * none do. Keys form a set, so repeated Set(true) calls with one key need only one Set(false) to
 * release it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopsManager : AdvancedMonoBehaviour
{
    [SerializeField] protected GameObject[] m_Tops;
    protected HashSet<string> m_Keys = new HashSet<string>();

    public static TopsManager Instance;

    void Awake()
    {
        InstanceStart(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }


    public void Refresh()
    {
        bool e = m_Keys.Count > 0;

        foreach(GameObject go in m_Tops)
        {
            go.SetActive(e);
        }

        
    }

    public void Set(bool e, string key)
    {
        if(e)
        {
           m_Keys.Add(key); 
        }
        else
        {
            m_Keys.Remove(key);
        }

        Refresh();
    }

}
