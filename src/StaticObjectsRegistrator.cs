/*
 * Keys static objects by their GetId value. AllObjectsRegistrator checks this registry before the
 * dynamic one.
 */
using UnityEngine;

public class StaticObjectsRegistrator : RegisterManagerModuleBase<StaticObject> {
  public void Register(StaticObject d) {
    Register(d.GetId(), d);
  }

  public void Unregister(StaticObject d) {
    Unregister(d.GetId());
  }
}
