// Stand-in for Unity's LineRenderer (UnityEngine): keeps its points, widths and colours; nothing is drawn.
using System;

namespace UnityEngine
{
  public sealed class LineRenderer : Renderer
  {
    private Vector3[] m_Positions = new Vector3[2];
    private float m_StartWidth = 1f;
    private Color m_StartColor = Color.white;
    private Color m_EndColor = Color.white;
    private bool m_UseWorldSpace = true;

    public int positionCount
    {
      get { return m_Positions.Length; }
      set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
    }

    // As in Unity, only as many points as positionCount are taken.
    public void SetPositions(Vector3[] positions)
    {
      Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
    }

    public void SetPosition(int index, Vector3 position)
    {
      m_Positions[index] = position;
    }

    public float startWidth
    {
      get { return m_StartWidth; }
      set { m_StartWidth = value; }
    }

    public Color startColor
    {
      get { return m_StartColor; }
      set { m_StartColor = value; }
    }

    public Color endColor
    {
      get { return m_EndColor; }
      set { m_EndColor = value; }
    }

    public bool useWorldSpace
    {
      get { return m_UseWorldSpace; }
      set { m_UseWorldSpace = value; }
    }
  }
}
