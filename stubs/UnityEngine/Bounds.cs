// Stand-in for Unity's Bounds (UnityEngine): an axis-aligned box by center and extents.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
  [Serializable]
  public struct Bounds
  {
    [JsonProperty("center")] private Vector3 m_Center;
    [JsonProperty("extents")] private Vector3 m_Extents;

    public Bounds(Vector3 center, Vector3 size)
    {
      m_Center = center;
      m_Extents = size * 0.5f;
    }

    [JsonIgnore]
    public Vector3 center
    {
      get { return m_Center; }
      set { m_Center = value; }
    }

    [JsonIgnore]
    public Vector3 size
    {
      get { return m_Extents * 2f; }
      set { m_Extents = value * 0.5f; }
    }

    [JsonIgnore]
    public Vector3 extents
    {
      get { return m_Extents; }
      set { m_Extents = value; }
    }

    [JsonIgnore]
    public Vector3 min
    {
      get { return m_Center - m_Extents; }
      set { SetMinMax(value, max); }
    }

    [JsonIgnore]
    public Vector3 max
    {
      get { return m_Center + m_Extents; }
      set { SetMinMax(min, value); }
    }

    public void SetMinMax(Vector3 min, Vector3 max)
    {
      m_Extents = (max - min) * 0.5f;
      m_Center = min + m_Extents;
    }

    public void Encapsulate(Vector3 point)
    {
      SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center, m_Extents);
    }
  }
}
