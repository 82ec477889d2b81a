// Stand-in for Unity's Vector2 (UnityEngine): a 2D vector with Unity's formulas.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
  [Serializable]
  public struct Vector2 : IEquatable<Vector2>
  {
    public const float kEpsilon = 1E-05f;

    public float x;
    public float y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero { get { return new Vector2(0f, 0f); } }
    public static Vector2 one { get { return new Vector2(1f, 1f); } }
    public static Vector2 up { get { return new Vector2(0f, 1f); } }

    /// <summary>
    /// Unity's own Vector2 carries no JsonIgnore marks. Here they sit on magnitude, sqrMagnitude
    /// and normalized, so Json.NET writes a Vector2 as just its x and y fields.
    /// </summary>
    [JsonIgnore] public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    [JsonIgnore] public float sqrMagnitude { get { return x * x + y * y; } }

    [JsonIgnore]
    public Vector2 normalized
    {
      get
      {
        Vector2 result = new Vector2(x, y);
        result.Normalize();
        return result;
      }
    }

    public void Normalize()
    {
      float mag = magnitude;
      if (mag > kEpsilon)
        this = this / mag;
      else
        this = zero;
    }

    public static float Dot(Vector2 lhs, Vector2 rhs)
    {
      return lhs.x * rhs.x + lhs.y * rhs.y;
    }

    public static float Distance(Vector2 a, Vector2 b)
    {
      float dx = a.x - b.x;
      float dy = a.y - b.y;
      return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
      float dx = target.x - current.x;
      float dy = target.y - current.y;
      float sqrDist = dx * dx + dy * dy;
      if (sqrDist == 0f || (maxDistanceDelta >= 0f && sqrDist <= maxDistanceDelta * maxDistanceDelta))
        return target;
      float dist = (float)Math.Sqrt(sqrDist);
      return new Vector2(current.x + dx / dist * maxDistanceDelta, current.y + dy / dist * maxDistanceDelta);
    }

    public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
    {
      float sqrMag = vector.sqrMagnitude;
      if (sqrMag > maxLength * maxLength)
      {
        float mag = (float)Math.Sqrt(sqrMag);
        return new Vector2(vector.x / mag * maxLength, vector.y / mag * maxLength);
      }
      return vector;
    }

    public static Vector2 Scale(Vector2 a, Vector2 b)
    {
      return new Vector2(a.x * b.x, a.y * b.y);
    }

    public static Vector2 Min(Vector2 lhs, Vector2 rhs)
    {
      return new Vector2(Math.Min(lhs.x, rhs.x), Math.Min(lhs.y, rhs.y));
    }

    public static Vector2 Max(Vector2 lhs, Vector2 rhs)
    {
      return new Vector2(Math.Max(lhs.x, rhs.x), Math.Max(lhs.y, rhs.y));
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

    public static bool operator ==(Vector2 lhs, Vector2 rhs)
    {
      float dx = lhs.x - rhs.x;
      float dy = lhs.y - rhs.y;
      return dx * dx + dy * dy < kEpsilon * kEpsilon;
    }

    public static bool operator !=(Vector2 lhs, Vector2 rhs)
    {
      return !(lhs == rhs);
    }

    public static implicit operator Vector2(Vector3 v)
    {
      return new Vector2(v.x, v.y);
    }

    public static implicit operator Vector3(Vector2 v)
    {
      return new Vector3(v.x, v.y, 0f);
    }

    public override bool Equals(object other)
    {
      return other is Vector2 && Equals((Vector2)other);
    }

    public bool Equals(Vector2 other)
    {
      return x == other.x && y == other.y;
    }

    public override int GetHashCode()
    {
      return x.GetHashCode() ^ (y.GetHashCode() << 2);
    }

    public override string ToString()
    {
      return ToString("F1");
    }

    public string ToString(string format)
    {
      return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x.ToString(format, CultureInfo.InvariantCulture), y.ToString(format, CultureInfo.InvariantCulture));
    }
  }
}
