// Stand-in for Unity's Rect (UnityEngine): a 2D rectangle by position and size.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
  /// <summary>
  /// Unity's Rect also has the position and size properties, Rect.zero, Set, and the allowInverse
  /// overloads of Contains and Overlaps, and this stub lacks all of them.
  /// </summary>
  [Serializable]
  public struct Rect : IEquatable<Rect>
  {
    [JsonProperty("x")] private float m_XMin;
    [JsonProperty("y")] private float m_YMin;
    [JsonProperty("width")] private float m_Width;
    [JsonProperty("height")] private float m_Height;

    public Rect(float x, float y, float width, float height)
    {
      m_XMin = x;
      m_YMin = y;
      m_Width = width;
      m_Height = height;
    }

    public Rect(Vector2 position, Vector2 size)
    {
      m_XMin = position.x;
      m_YMin = position.y;
      m_Width = size.x;
      m_Height = size.y;
    }

    public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
    {
      return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
    }

    [JsonIgnore] public float x { get { return m_XMin; } set { m_XMin = value; } }
    [JsonIgnore] public float y { get { return m_YMin; } set { m_YMin = value; } }
    [JsonIgnore] public float width { get { return m_Width; } set { m_Width = value; } }
    [JsonIgnore] public float height { get { return m_Height; } set { m_Height = value; } }

    [JsonIgnore]
    public Vector2 center
    {
      get { return new Vector2(x + m_Width / 2f, y + m_Height / 2f); }
      set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; }
    }

    [JsonIgnore]
    public Vector2 min
    {
      get { return new Vector2(xMin, yMin); }
      set { xMin = value.x; yMin = value.y; }
    }

    [JsonIgnore]
    public Vector2 max
    {
      get { return new Vector2(xMax, yMax); }
      set { xMax = value.x; yMax = value.y; }
    }

    [JsonIgnore]
    public float xMin
    {
      get { return m_XMin; }
      set { float oldxmax = xMax; m_XMin = value; m_Width = oldxmax - m_XMin; }
    }

    [JsonIgnore]
    public float yMin
    {
      get { return m_YMin; }
      set { float oldymax = yMax; m_YMin = value; m_Height = oldymax - m_YMin; }
    }

    [JsonIgnore]
    public float xMax
    {
      get { return m_Width + m_XMin; }
      set { m_Width = value - m_XMin; }
    }

    [JsonIgnore]
    public float yMax
    {
      get { return m_Height + m_YMin; }
      set { m_Height = value - m_YMin; }
    }

    public bool Contains(Vector2 point)
    {
      return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    }

    public bool Contains(Vector3 point)
    {
      return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    }

    public bool Overlaps(Rect other)
    {
      return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
    }

    public static bool operator ==(Rect lhs, Rect rhs)
    {
      return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
    }

    public static bool operator !=(Rect lhs, Rect rhs)
    {
      return !(lhs == rhs);
    }

    public override bool Equals(object other)
    {
      return other is Rect && Equals((Rect)other);
    }

    public bool Equals(Rect other)
    {
      return this == other;
    }

    public override int GetHashCode()
    {
      return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
  }
}
