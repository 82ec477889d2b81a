/*
 * Builds object ids of the form base name, "%", suffix. InstantiateObject clones a prefab under a
 * parent, strips any earlier suffix from the clone's id and assigns a fresh one. During play the
 * suffix is an epoch time plus a global counter, checked against all registered objects. In edit
 * mode it is a random number.
 */
using System;
using UnityEngine;

public class RegistratorNamesAndIds {
  protected static int m_GlobalId = 0;

  public static GameObject InstantiateObject(GameObject prefab, Transform t) {
    var result = GameObject.Instantiate(prefab, t.position, Quaternion.identity, t);
    // The clone is returned inactive, and activating it is left to the caller.
    result.SetActive(false);
    var objectBase = result.GetComponent<ObjectBase>();
    var objectId = objectBase.GetId();
    objectId = TruncateId(objectId);
    objectBase.SetId(GenerateId(objectId));
    return result;
  }

  /// <summary>
  /// Example: "Door(Clone)%123_4" becomes "Door". Everything from the first "%" onward is dropped.
  /// </summary>
  public static string TruncateId(string name) {
    name = name.Replace("(Clone)", "");
    int truncIndex = name.IndexOf("%");
    if (truncIndex >= 0) {
      name = name.Substring(0, truncIndex);
    }
    return name;
  }

  public static string GenerateId(string id) {
    id = TruncateId(id);
    if (Application.isPlaying) {
      String key;
      bool isFree;
      // Retries until no registered object holds the key. The counter steps by 1 after a free key
      // and by 10 after a collision. Example: time 1000 and counter 5 give "Door%1000_5", which is
      // free, so the counter becomes 6.
      do {
        key = id + "%" + EpochTime.GetTime().ToString() + "_" + m_GlobalId.ToString();
        isFree = RegisterManager.Instance.GetComponent<AllObjectsRegistrator>().GetObjectByKey(key) == null;
        m_GlobalId += isFree ? 1 : 10;
      } while (!isFree);
      return key;
    } else {
      // Range(0, 100000) on ints yields 0 to 99999, and uniqueness is not checked here.
      id += "%" + UnityEngine.Random.Range(0, 100000);
      return id;
    }
  }
}
