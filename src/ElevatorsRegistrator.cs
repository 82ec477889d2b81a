/*
 * Keys elevators by the text of their hash code and sends each floor request to every registered
 * elevator.
 */
using UnityEngine;

public class ElevatorsRegistrator : RegisterManagerModuleBase<Elevator> {
  public void Register(Elevator d) {
    // Because the key comes from GetHashCode, Unregister must receive the same instance that
    // produced it.
    Register(d.GetHashCode().ToString(), d);
  }

  public void Unregister(Elevator d) {
    Unregister(d.GetHashCode().ToString());
  }

  public void MoveToFloor(int floor, bool silent) {
    foreach (var o in m_ObjectsDic.Values) {
      o.MoveToFloor(floor, silent);
    }
  }
}
