// Stand-in for Unity's Quaternion (UnityEngine): rotations with Unity's formulas (Euler in Z, X, Y order).
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
  /// <summary>
  /// Unity's Quaternion also has Angle, RotateTowards, Lerp, the normalized property, Set,
  /// SetLookRotation and an index operator, and this stub has none of them.
  /// </summary>
  [Serializable]
  public struct Quaternion : IEquatable<Quaternion>
  {
    public const float kEpsilon = 1E-06f;

    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    [JsonIgnore]
    public Vector3 eulerAngles
    {
      get { return ToEuler(this); }
      set { this = Euler(value); }
    }

    public static Quaternion Normalize(Quaternion q)
    {
      float mag = (float)Math.Sqrt(Dot(q, q));
      if (mag < Mathf.Epsilon)
        return identity;
      return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
    }

    public static Quaternion Euler(float x, float y, float z)
    {
      float hx = x * Mathf.Deg2Rad * 0.5f;
      float hy = y * Mathf.Deg2Rad * 0.5f;
      float hz = z * Mathf.Deg2Rad * 0.5f;
      Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
      Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
      Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
      return qy * qx * qz;
    }

    public static Quaternion Euler(Vector3 euler)
    {
      return Euler(euler.x, euler.y, euler.z);
    }

    private static float MakePositive(float degrees)
    {
      degrees %= 360f;
      if (degrees < 0f)
        degrees += 360f;
      if (degrees >= 360f)
        degrees -= 360f;
      return degrees + 0f;
    }

    private static Vector3 ToEuler(Quaternion q)
    {
      float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
      float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
      float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
      float m00 = 1f - 2f * (yy + zz);
      float m02 = 2f * (xz + wy);
      float m10 = 2f * (xy + wz);
      float m11 = 1f - 2f * (xx + zz);
      float m12 = 2f * (yz - wx);
      float m20 = 2f * (xz - wy);
      float m22 = 1f - 2f * (xx + yy);
      float sx = Mathf.Clamp(-m12, -1f, 1f);
      float ex = (float)Math.Asin(sx);
      float ey;
      float ez;
      if (Math.Abs(sx) < 0.9999f)
      {
        ey = (float)Math.Atan2(m02, m22);
        ez = (float)Math.Atan2(m10, m11);
      }
      else
      {
        ey = (float)Math.Atan2(-m20, m00);
        ez = 0f;
      }
      return new Vector3(MakePositive(ex * Mathf.Rad2Deg), MakePositive(ey * Mathf.Rad2Deg), MakePositive(ez * Mathf.Rad2Deg));
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
      Vector3 n = axis.normalized;
      float half = angle * Mathf.Deg2Rad * 0.5f;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Inverse(Quaternion rotation)
    {
      return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
    }

    public static float Dot(Quaternion a, Quaternion b)
    {
      return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    private static bool IsEqualUsingDot(float dot)
    {
      return dot > 1f - kEpsilon;
    }

    public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
    {
      if (Dot(a, b) < 0f)
        b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
      Quaternion r = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
      return Normalize(r);
    }

    public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
    {
      float cosHalf = Dot(a, b);
      if (cosHalf < 0f)
      {
        b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        cosHalf = -cosHalf;
      }
      if (cosHalf > 0.9995f)
        return LerpUnclamped(a, b, t);
      float half = (float)Math.Acos(Math.Min(cosHalf, 1f));
      float sinHalf = (float)Math.Sin(half);
      float ra = (float)Math.Sin((1f - t) * half) / sinHalf;
      float rb = (float)Math.Sin(t * half) / sinHalf;
      return Normalize(new Quaternion(a.x * ra + b.x * rb, a.y * ra + b.y * rb, a.z * ra + b.z * rb, a.w * ra + b.w * rb));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
      return SlerpUnclamped(a, b, Mathf.Clamp01(t));
    }

    /// <summary>
    /// Unity also offers a one-argument LookRotation that uses Vector3.up as the up direction, and
    /// this stub has only this form. When forward is zero, Unity logs "Look rotation viewing vector
    /// is zero" before it returns identity, but here identity comes back with no message.
    /// </summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
      Vector3 zAxis = forward.normalized;
      if (zAxis.sqrMagnitude < Mathf.Epsilon)
        return identity;
      Vector3 xAxis = Vector3.Cross(upwards, zAxis);
      if (xAxis.sqrMagnitude < 1E-12f)
        return FromToRotation(Vector3.forward, zAxis);
      xAxis.Normalize();
      Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
      return FromBasis(xAxis, yAxis, zAxis);
    }

    private static Quaternion FromBasis(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
    {
      float m00 = xAxis.x, m01 = yAxis.x, m02 = zAxis.x;
      float m10 = xAxis.y, m11 = yAxis.y, m12 = zAxis.y;
      float m20 = xAxis.z, m21 = yAxis.z, m22 = zAxis.z;
      float trace = m00 + m11 + m22;
      Quaternion q;
      if (trace > 0f)
      {
        float s = (float)Math.Sqrt(trace + 1f) * 2f;
        q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
      }
      else if (m00 > m11 && m00 > m22)
      {
        float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
        q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
      }
      else if (m11 > m22)
      {
        float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
        q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
      }
      else
      {
        float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
        q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
      }
      return Normalize(q);
    }

    public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
    {
      Vector3 from = fromDirection.normalized;
      Vector3 to = toDirection.normalized;
      float dot = Vector3.Dot(from, to);
      if (dot > 1f - kEpsilon)
        return identity;
      if (dot < -1f + kEpsilon)
      {
        Vector3 axis = Vector3.Cross(Vector3.right, from);
        if (axis.sqrMagnitude < 1E-06f)
          axis = Vector3.Cross(Vector3.up, from);
        return AngleAxis(180f, axis.normalized);
      }
      Vector3 c = Vector3.Cross(from, to);
      return Normalize(new Quaternion(c.x, c.y, c.z, 1f + dot));
    }

    public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
    {
      return new Quaternion(
        lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
        lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
        lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
        lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
      float x2 = rotation.x * 2f;
      float y2 = rotation.y * 2f;
      float z2 = rotation.z * 2f;
      float xx = rotation.x * x2;
      float yy = rotation.y * y2;
      float zz = rotation.z * z2;
      float xy = rotation.x * y2;
      float xz = rotation.x * z2;
      float yz = rotation.y * z2;
      float wx = rotation.w * x2;
      float wy = rotation.w * y2;
      float wz = rotation.w * z2;
      Vector3 result;
      result.x = (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
      result.y = (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z;
      result.z = (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z;
      return result;
    }

    public static bool operator ==(Quaternion lhs, Quaternion rhs)
    {
      return IsEqualUsingDot(Dot(lhs, rhs));
    }

    public static bool operator !=(Quaternion lhs, Quaternion rhs)
    {
      return !(lhs == rhs);
    }

    public override bool Equals(object other)
    {
      return other is Quaternion && Equals((Quaternion)other);
    }

    public bool Equals(Quaternion other)
    {
      return x == other.x && y == other.y && z == other.z && w == other.w;
    }

    public override int GetHashCode()
    {
      return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
    }

    public override string ToString()
    {
      return ToString("F5");
    }

    public string ToString(string format)
    {
      return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x.ToString(format, CultureInfo.InvariantCulture), y.ToString(format, CultureInfo.InvariantCulture), z.ToString(format, CultureInfo.InvariantCulture), w.ToString(format, CultureInfo.InvariantCulture));
    }
  }
}
