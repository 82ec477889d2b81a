// Stand-in for Unity's Color (UnityEngine): an RGBA colour of floats with Unity's formulas.
using System;
using System.Globalization;

namespace UnityEngine
{
  [Serializable]
  public struct Color : IEquatable<Color>
  {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public Color(float r, float g, float b)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = 1f;
    }

    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
    public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

    public static Color Lerp(Color a, Color b, float t)
    {
      t = Mathf.Clamp01(t);
      return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }

    public static bool operator ==(Color lhs, Color rhs)
    {
      return new Vector4(lhs.r, lhs.g, lhs.b, lhs.a) == new Vector4(rhs.r, rhs.g, rhs.b, rhs.a);
    }

    public static bool operator !=(Color lhs, Color rhs)
    {
      return !(lhs == rhs);
    }

    public override bool Equals(object other)
    {
      return other is Color && Equals((Color)other);
    }

    public bool Equals(Color other)
    {
      // Exact float == here, so a channel holding NaN makes a colour unequal to itself; Unity's
      // Equals compares with float.Equals, where NaN equals NaN.
      return r == other.r && g == other.g && b == other.b && a == other.a;
    }

    public override int GetHashCode()
    {
      return new Vector4(r, g, b, a).GetHashCode();
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
  }
}
