using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Outline of a polygon building: a closed LineRenderer through the given vertex transforms.
/// </summary>
public class LineRendererContours : MonoBehaviour
{
    protected List<Transform> m_Vertices = new List<Transform>();
    protected LineRenderer m_LineRenderer;

    public void SetVertices(List<Transform> vertices)
    {
        m_Vertices = new List<Transform>(vertices);
    }

    public void CreateContours()
    {
        m_LineRenderer = GetComponent<LineRenderer>();
        if (m_LineRenderer == null)
        {
            m_LineRenderer = gameObject.AddComponent<LineRenderer>();
        }

        Vector3[] positions = new Vector3[m_Vertices.Count + 1];
        for (int i = 0; i < m_Vertices.Count; i++)
        {
            positions[i] = m_Vertices[i].position;
        }
        // The contour is closed: it ends where it started.
        if (m_Vertices.Count > 0)
        {
            positions[m_Vertices.Count] = positions[0];
        }

        m_LineRenderer.useWorldSpace = true;
        m_LineRenderer.positionCount = positions.Length;
        m_LineRenderer.SetPositions(positions);
    }
}
