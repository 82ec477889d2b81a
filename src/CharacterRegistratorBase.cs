/*
 * Registers characters under the id of their DynamicObject component, so each character must carry
 * one. A duplicate id makes Register return false.
 */
using UnityEngine;

public class CharacterRegistratorBase : RegisterManagerModuleBase<CharacterBase> {
  public virtual bool Register(CharacterBase d) {
    return Register(d.GetComponent<DynamicObject>().GetId(), d);
  }

  public virtual bool Unregister(CharacterBase d) {
    return Unregister(d.GetComponent<DynamicObject>().GetId());
  }
}
