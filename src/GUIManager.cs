/*
 * Keeps at most one instantiated prefab for each string key, placed under a chosen parent
 * transform, and replaces it only when a different prefab name is asked for. Set does the work: it
 * destroys a keyed object whose name differs, loads the named prefab from the LargeDataPrefabs
 * resources folder, parents it and resets its local transform. The Set* helpers fix the key and
 * the parent. UnSet and UnLoad destroy entries and remove them from the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuiManager : AdvancedMonoBehaviour
{
    public static GuiManager Instance;

    [SerializeField]
    protected Transform m_IslandParent;
    [SerializeField]
    protected Transform m_MapParent;
    [SerializeField]
    protected Transform m_IntroParent;

    protected GameObject m_Intro;

    /// <summary>
    /// Maps a slot key such as "Map" to the live instance. The instance is renamed to its prefab
    /// name so that Set can tell when a different prefab is requested.
    /// </summary>
    protected Dictionary<string, GameObject> m_Objects = new Dictionary<string, GameObject>();

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }
    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }


    public void SetIntro(string n)
    {
        Set("Intro", n, m_IntroParent);
    }
    public LevelSelection SetLevelSelection(string n)
    {
        string k = "LevelSelection";
        Set(k, n, m_IslandParent);
        // The entry for this key exists because Set has just run, and the component is searched
        // for among the instance's children.
        return m_Objects[k].GetComponentInChildren<LevelSelection>();
    }
    public void SetMap(string n)
    {
        Set("Map", n, m_MapParent);
    }

    public void Set(string key, string prefab, string guiTransformName)
    {
        var t = GlobalDestinationManager.Instance.m_Gui.Find(guiTransformName);

        Set(key, prefab, t);
    }
    public void Set(string key, string n, Transform p)
    {
        // A matching name means the same prefab is already shown, so nothing is reloaded; calling
        // SetMap("Map_Prefab") twice instantiates it only once.
        if (m_Objects.ContainsKey(key) && m_Objects[key].name != n)
        {
            Loger.Log("Game", () => { return "   destr " + key + " - " + m_Objects[key].name; });
            // DestroyImmediate removes the old object within this call, before its replacement is
            // created under the same parent.
            DestroyImmediate(m_Objects[key]);
            m_Objects.Remove(key);
        }
        if (!m_Objects.ContainsKey(key))
        {
            Loger.Log("Game", () => { return "   load " + key + " - " + n; });
            var tp = Resources.Load<GameObject>("LargeDataPrefabs/" + n);
            var g = Instantiate(tp);
            // Renaming drops the "(Clone)" suffix Unity adds, which the name comparison above
            // relies on.
            g.name = n;
            g.transform.SetParent(p);
            GameObjectHelper.Identity(g.transform);
            m_Objects[key] = g;
        }
    }
    public void UnSet(string key)
    {
        if (m_Objects.ContainsKey(key))
        {
            DestroyImmediate(m_Objects[key]);
            m_Objects.Remove(key);
        }
    }

    public void Load()
    {
        SetIntro("Intro_Prefab");
        SetMap("Map_Prefab");
    }
    public void UnLoad()
    {
        foreach (var o in m_Objects.Values)
            DestroyImmediate(o);
        m_Objects.Clear();

        // Runs only after every object has been destroyed and the dictionary cleared.
        new SaveLoadRoutineBase().FreeUpMemory();
    }
}
