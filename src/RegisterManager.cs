/*
 * Publishes the live RegisterManager as Instance. Registrators such as AllObjectsRegistrator are
 * fetched from it with GetComponent.
 */
using UnityEngine;

public class RegisterManager : AdvancedMonoBehaviour {
  public static RegisterManager Instance;

  void Awake() {
    InstanceStart(ref Instance);
  }

  void OnDestroy() {
    InstanceStop(ref Instance);
  }
}
