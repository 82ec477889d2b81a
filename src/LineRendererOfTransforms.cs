/*
 * Each LateUpdate copies the world positions of m_Points into a reused array and sets them on the
 * LineRenderer taken in Awake, so the line follows the transforms after they moved that frame.
 */
using UnityEngine;

/// <summary>
/// Draws the LineRenderer on this object through the given transforms, following them every frame.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class LineRendererOfTransforms : MonoBehaviour
{
    public Transform[] m_Points;

    protected LineRenderer m_LineRenderer;
    protected Vector3[] m_Positions = new Vector3[0];

    protected void Awake()
    {
        m_LineRenderer = GetComponent<LineRenderer>();
    }

    protected void LateUpdate()
    {
        if (m_Points == null || m_LineRenderer == null)
        {
            return;
        }

        // The buffer is remade only when the count changes, for example from 3 to 4 points.
        if (m_Positions.Length != m_Points.Length)
        {
            m_Positions = new Vector3[m_Points.Length];
        }

        for (int i = 0; i < m_Points.Length; i++)
        {
            m_Positions[i] = m_Points[i].position;
        }

        m_LineRenderer.useWorldSpace = true;
        m_LineRenderer.positionCount = m_Positions.Length;
        m_LineRenderer.SetPositions(m_Positions);
    }
}
