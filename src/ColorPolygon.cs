using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flat polygon of one colour, given by its outline points in local space. BuildData turns it into
/// mesh data (vertices, triangles, vertex colours) for the mesh optimization.
/// </summary>
public class ColorPolygon : MonoBehaviour
{
    [SerializeField]
    protected Vector2[] m_Points = new Vector2[0];
    [SerializeField]
    protected Color m_Color = Color.white;

    public OptimizationMeshContainer BuildData()
    {
        OptimizationMeshContainer container = new OptimizationMeshContainer();

        Vector3[] vertices = new Vector3[m_Points.Length];
        for (int i = 0; i < m_Points.Length; i++)
        {
            vertices[i] = m_Points[i];
        }

        List<int> triangles = new PolygonTriangulator2D(vertices).Triangulate();

        Color32[] colors = new Color32[vertices.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = m_Color;
        }

        container.Vectors = vertices;
        container.Triangles = triangles.ToArray();
        container.Normals = new Vector3[vertices.Length];
        container.Colors = colors;
        return container;
    }
}
