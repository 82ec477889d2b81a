/*
 * Singleton that owns the storage backend. Init selects PersistentRegistryType, and Registry()
 * returns null if it is called before Init has run.
 */
using UnityEngine;

public class RegistryManager : AdvancedMonoBehaviourWithInit {
  public static RegistryManager Instance;

  void Awake() {
    InstanceStart(ref Instance);
  }

  void OnDestroy() {
    InstanceStop(ref Instance);
  }

  protected RegistryTypeBase m_Registry;

  override protected void Init() {
    m_Registry = new PersistentRegistryType();
  }

  public RegistryTypeBase Registry() {
    return m_Registry;
  }
}
