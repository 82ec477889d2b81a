/*
 * Generic string-keyed registry component that the registrators subclass. Register refuses
 * duplicates and returns whether the key was new. Unregister returns whether the key existed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RegisterManagerModuleBase<T> : AdvancedMonoBehaviour {
  public virtual bool Register(string key, T o) {
    if (!m_ObjectsDic.ContainsKey(key)) {
      // The first object stored under a key stays; registering the key again does not replace it.
      m_ObjectsDic[key] = o;
      return true;
    }
    return false;
  }

  public virtual bool Unregister(string key) {
    return m_ObjectsDic.Remove(key);
  }

  protected Dictionary<string, T> m_ObjectsDic = new Dictionary<string, T>();

  /// <summary>
  /// Returns the live dictionary rather than a copy. Registering or unregistering while a caller
  /// enumerates it makes the enumeration throw.
  /// </summary>
  public virtual Dictionary<string, T> GetObjects() {
    return m_ObjectsDic;
  }

  public virtual T[] GetObjectsArrayCopy() {
    return m_ObjectsDic.Values.ToArray();
  }

  /// <summary>
  /// Yields default(T), which is null for reference types, when the key is unknown.
  /// </summary>
  public virtual T GetObjectByKey(string key) {
    T o;
    m_ObjectsDic.TryGetValue(key, out o);
    return o;
  }
}
