using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs of the objects that a load or a hit may have to create again, found by their name
/// (an object's id without its instance part).
/// </summary>
public class PrefabsManager : AdvancedMonoBehaviour
{
  public static PrefabsManager Instance;

  [SerializeField]
  public List<GameObject> m_Prefabs = new List<GameObject>();

  protected Dictionary<string, GameObject> m_ByName;

  protected void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  public GameObject GetPrefab(string id)
  {
    if (m_ByName == null)
    {
      m_ByName = new Dictionary<string, GameObject>();
      foreach (GameObject p in m_Prefabs)
      {
        if (p != null)
          m_ByName[p.name] = p;
      }
    }

    GameObject prefab;
    if (id != null && m_ByName.TryGetValue(RegistratorNamesAndIds.TruncateId(id), out prefab))
      return prefab;
    return null;
  }
}
