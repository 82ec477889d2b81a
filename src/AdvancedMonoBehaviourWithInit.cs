using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behaviour that initializes itself once, on Start: first InitComponents (the components cached
/// by index, read back with Get), then Init.
/// </summary>
public class AdvancedMonoBehaviourWithInit : AdvancedMonoBehaviour
{
  protected bool m_Initialized = false;
  protected Dictionary<int, Component> m_Components;

  public override void Start()
  {
    base.Start();
    InitOnce();
  }

  /// <summary>
  /// Runs the initialization if it has not run yet.
  /// </summary>
  protected void InitOnce()
  {
    if (m_Initialized)
      return;
    m_Initialized = true;
    if (m_Components == null)
      InitComponents();
    Init();
  }

  protected virtual void Init()
  {
  }

  /// <summary>
  /// Fills the component cache; overrides add their components after calling the base.
  /// </summary>
  public virtual void InitComponents()
  {
    m_Components = new Dictionary<int, Component>();
  }

  protected T Get<T>(int index) where T : Component
  {
    if (m_Components == null)
      InitComponents();
    Component c;
    if (m_Components.TryGetValue(index, out c))
      return c as T;
    return null;
  }
}
