/*
 * Presents the dynamic and static object registries on the same GameObject as one combined
 * ObjectBase registry. Both components must be attached, because each call looks them up with
 * GetComponent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AllObjectsRegistrator : RegisterManagerModuleBase<ObjectBase> {
  public override ObjectBase[] GetObjectsArrayCopy() {
    List<ObjectBase> list = new List<ObjectBase>();
    // Dynamic objects come first in the combined array, then static ones.
    list.AddRange(GetComponent<DynamicObjectsRegistrator>().GetObjectsArrayCopy());
    list.AddRange(GetComponent<StaticObjectsRegistrator>().GetObjectsArrayCopy());
    return list.ToArray();
  }

  public override ObjectBase GetObjectByKey(string key) {
    // A static entry wins when both registries hold the key. The dynamic registry is consulted
    // only when the static lookup returns null.
    var staticObject = GetComponent<StaticObjectsRegistrator>().GetObjectByKey(key);
    if (staticObject != null) {
      return staticObject;
    }
    return GetComponent<DynamicObjectsRegistrator>().GetObjectByKey(key);
  }
}
