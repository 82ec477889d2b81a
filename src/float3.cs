using System;
using UnityEngine;

/// <summary>
/// Three floats as written in the saves.
/// </summary>
[Serializable]
public struct float3
{
  public float x;
  public float y;
  public float z;

  public float3(float x, float y, float z)
  {
    this.x = x;
    this.y = y;
    this.z = z;
  }

  public static explicit operator float3(Vector3 v)
  {
    return new float3(v.x, v.y, v.z);
  }

  public static explicit operator Vector3(float3 f)
  {
    return new Vector3(f.x, f.y, f.z);
  }
}
