/*
 * Keys dynamic objects by their own GetId value. The bool results of the base calls are discarded.
 */
using UnityEngine;

public class DynamicObjectsRegistrator : RegisterManagerModuleBase<DynamicObject> {
  public void Register(DynamicObject d) {
    Register(d.GetId(), d);
  }

  public void Unregister(DynamicObject d) {
    Unregister(d.GetId());
  }
}
