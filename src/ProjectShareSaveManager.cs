using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The place whose dynamic objects are shared out of the world (saved apart, under "ProjectShare").
/// </summary>
public class ProjectShareSaveManager : AdvancedMonoBehaviour
{
  public static ProjectShareSaveManager Instance;

  [SerializeField]
  public Transform m_Container;

  protected void Awake()
  {
    InstanceStart(ref Instance);
  }

  protected void OnDestroy()
  {
    InstanceStop(ref Instance);
  }

  /// <summary>
  /// The dynamic objects that are in the container now.
  /// </summary>
  public DynamicObject[] GetPhysicalyObjects()
  {
    if (m_Container == null)
      return new DynamicObject[0];
    return m_Container.GetComponentsInChildren<DynamicObject>(true);
  }
}
