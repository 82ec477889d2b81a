using UnityEngine;

public class RegisterManager : AdvancedMonoBehaviour {
  public static RegisterManager Instance;

  public RegisterManager() {
    InstanceStart(ref Instance);
  }

  void OnDestroy() {
    InstanceStop(ref Instance);
  }
}
