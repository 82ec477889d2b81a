using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers for game objects, transforms and vectors (also as extensions), and the component
/// runners of AdvancedMonoBehaviour as extensions of Transform.
/// </summary>
public static class GameObjectHelper
{
  public static void Destroy(Object o)
  {
    if (o != null)
      Object.Destroy(o);
  }

  /// <summary>
  /// Resets the local position, rotation and scale.
  /// </summary>
  public static void Identity(this Transform t)
  {
    t.localPosition = Vector3.zero;
    t.localRotation = Quaternion.identity;
    t.localScale = Vector3.one;
  }

  public static Vector3 SetZ(this Vector3 v, float z)
  {
    v.z = z;
    return v;
  }

  public static void SetLocalPositionX(this Transform t, float x)
  {
    Vector3 p = t.localPosition;
    p.x = x;
    t.localPosition = p;
  }

  public static void SetLocalPositionZet(this Transform t, float z)
  {
    Vector3 p = t.localPosition;
    p.z = z;
    t.localPosition = p;
  }

  public static Vector3 MulVector(Vector3 a, Vector3 b)
  {
    return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
  }

  public static Vector3 DivVector(Vector3 a, Vector3 b)
  {
    return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
  }

  /// <summary>
  /// The direct children of t.
  /// </summary>
  public static Transform[] GetChildTransforms(this Transform t)
  {
    return GOFinder.GetChildTransforms(t);
  }

  /// <summary>
  /// Path of t in its hierarchy, from its root: "/Root/Child/t".
  /// </summary>
  public static string GetGameObjectPath(this Transform t)
  {
    string path = "/" + t.name;
    for (Transform p = t.parent; p != null; p = p.parent)
      path = "/" + p.name + path;
    return path;
  }

  /// <summary>
  /// The first transform named n below t, searched through all depths.
  /// </summary>
  public static Transform FindDeepChild(this Transform t, string n)
  {
    for (int i = 0; i < t.childCount; i++)
    {
      Transform child = t.GetChild(i);
      if (child.name == n)
        return child;
      Transform found = child.FindDeepChild(n);
      if (found != null)
        return found;
    }
    return null;
  }

  /// <summary>
  /// Components T of t and of its children, not entering the children (below t) that hold an E.
  /// </summary>
  public static T[] FindComponentsWithTreeException<T, E>(Transform t) where T : Component where E : Component
  {
    List<T> result = new List<T>();
    FindComponentsWithTreeException<T, E>(t, result);
    return result.ToArray();
  }

  static void FindComponentsWithTreeException<T, E>(Transform t, List<T> result) where T : Component where E : Component
  {
    result.AddRange(t.GetComponents<T>());
    for (int i = 0; i < t.childCount; i++)
    {
      Transform child = t.GetChild(i);
      if (child.GetComponent<E>() == null)
        FindComponentsWithTreeException<T, E>(child, result);
    }
  }

  #region particles

  /// <summary>
  /// Switches the emission of the particle system on or off.
  /// </summary>
  public static void EnableEmission(this ParticleSystem p, bool e)
  {
    ParticleSystem.EmissionModule emission = p.emission;
    emission.enabled = e;
  }

  public static void EmitionRateOverTime(this ParticleSystem p, float rate)
  {
    ParticleSystem.EmissionModule emission = p.emission;
    emission.rateOverTime = rate;
  }

  public static void SetStartColor(this ParticleSystem p, Color c)
  {
    ParticleSystem.MainModule main = p.main;
    main.startColor = c;
  }

  /// <summary>
  /// Start size picked between min and max for each particle.
  /// </summary>
  public static void SetStartSize(this ParticleSystem p, float min, float max)
  {
    ParticleSystem.MainModule main = p.main;
    main.startSize = new ParticleSystem.MinMaxCurve(min, max);
  }

  #endregion

  #region runners on transforms

  public static void StaticRun<T>(this Transform t, ComponentRunnerDelegate<T>.Run f) where T : Component
  {
    AdvancedMonoBehaviour.StaticRun<T>(t, f);
  }

  public static void StaticRunChilds<T>(this Transform t, ComponentRunnerDelegate<T>.Run f, bool includeInactive = true) where T : Component
  {
    AdvancedMonoBehaviour.StaticRunChilds<T>(t, f, includeInactive);
  }

  public static void RunChilds<T>(this Transform t, ComponentRunnerDelegate<T>.Run f, bool includeInactive = true) where T : Component
  {
    AdvancedMonoBehaviour.StaticRunChilds<T>(t, f, includeInactive);
  }

  #endregion
}
