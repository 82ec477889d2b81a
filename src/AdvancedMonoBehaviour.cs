using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's behaviours: singleton instance handling, running an action on the components
/// of a type found on this object or below it, and small shortcuts.
/// </summary>
public class AdvancedMonoBehaviour : MonoBehaviour
{
  #region instance

  /// <summary>
  /// Makes this behaviour the instance kept in the given static field.
  /// </summary>
  public void InstanceStart<T>(ref T instance) where T : class
  {
    UnityEngine.Object current = instance as UnityEngine.Object;
    if (current != null && !ReferenceEquals(current, this))
      Debug.LogWarning("Instance of " + typeof(T).Name + " already exists, replaced by a new one");
    instance = this as T;
  }

  /// <summary>
  /// Clears the given static field if this behaviour is the instance kept in it.
  /// </summary>
  public void InstanceStop<T>(ref T instance) where T : class
  {
    if (ReferenceEquals(instance, this))
      instance = null;
  }

  #endregion

  #region monobehaviour

  public virtual void Start()
  {
  }

  #endregion

  public Transform GetTransform()
  {
    return transform;
  }

  #region runners

  /// <summary>
  /// Runs f on every component of type T on this game object.
  /// </summary>
  public void Run<T>(ComponentRunnerDelegate<T>.Run f) where T : Component
  {
    StaticRun<T>(transform, f);
  }

  /// <summary>
  /// Runs f on every component of type T on this game object and its children.
  /// </summary>
  public void RunChilds<T>(ComponentRunnerDelegate<T>.Run f, bool includeInactive = true) where T : Component
  {
    StaticRunChilds<T>(transform, f, includeInactive);
  }

  /// <summary>
  /// Runs f on every component of type T on the parents of this game object, nearest first.
  /// </summary>
  public void RunParent<T>(ComponentRunnerDelegate<T>.Run f) where T : Component
  {
    for (Transform t = transform.parent; t != null; t = t.parent)
      StaticRun<T>(t, f);
  }

  /// <summary>
  /// Runs f on every component of type T on this object and its children, without entering
  /// the children that are objects of their own (ObjectBase).
  /// </summary>
  public void RunChildsObjectScope<T>(ComponentRunnerDelegate<T>.Run f) where T : Component
  {
    foreach (T c in GameObjectHelper.FindComponentsWithTreeException<T, ObjectBase>(transform))
      f(c);
  }

  /// <summary>
  /// Runs f on every component of type T on this object and its children, without entering
  /// the children that hold an E.
  /// </summary>
  public void RunChilds<T, E>(ComponentRunnerDelegate<T>.Run f) where T : Component where E : Component
  {
    foreach (T c in GameObjectHelper.FindComponentsWithTreeException<T, E>(transform))
      f(c);
  }

  public static void StaticRun<T>(Transform t, ComponentRunnerDelegate<T>.Run f) where T : Component
  {
    if (t == null)
      return;
    T[] components = t.GetComponents<T>();
    for (int i = 0; i < components.Length; i++)
      f(components[i]);
  }

  public static void StaticRunChilds<T>(Transform t, ComponentRunnerDelegate<T>.Run f, bool includeInactive = true) where T : Component
  {
    if (t == null)
      return;
    T[] components = t.GetComponentsInChildren<T>(includeInactive);
    for (int i = 0; i < components.Length; i++)
      f(components[i]);
  }

  /// <summary>
  /// Runs the action, logging instead of passing on what it throws.
  /// </summary>
  public void SafeRun(ActionDelegate action)
  {
    try
    {
      action();
    }
    catch (Exception e)
    {
      Debug.LogException(e);
    }
  }

  #endregion

  /// <summary>
  /// Coroutine that calls the action after the given delay in seconds.
  /// </summary>
  public IEnumerator DelayedMethod(ActionDelegate action, float delay)
  {
    yield return new WaitForSeconds(delay);
    action();
  }
}
