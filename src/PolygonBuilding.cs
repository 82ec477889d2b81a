/*
 * Builds a flat mesh from a list of point transforms by triangulating their x and y with Poly2Tri
 * and storing the result as the MeshFilter's shared mesh; it also runs in edit mode. CreateMesh
 * allocates fresh lists and adds UVs and normals on every call. OptimizedMeshCreation keeps its
 * point and vertex buffers between calls and overwrites them while the counts stay the same.
 * CreateRoundCorners replaces each ground vertex with three child points that bevel the corner,
 * then draws them as a line contour. The two UV helpers read the current shared mesh and replace
 * it with a copy that carries recomputed UVs.
 */
using UnityEngine;
using System.Collections.Generic;
using Poly2Tri;

[ExecuteInEditMode]
public class PolygonBuilding : MonoBehaviour
{
    public MeshFilter m_MeshFilter;
    public MeshRenderer m_MeshRenderer;

    public List<Transform> m_GroundVertexes = new List<Transform>();
    public List<Transform> m_RoundedGroundVertexes = new List<Transform>();

    /// <summary>
    /// Kept between OptimizedMeshCreation calls and reallocated only when the number of ground
    /// points changes.
    /// </summary>
    private PolygonPoint[] m_ChachedPoints;

    public bool m_ShowOutline = true;
    /// <summary>
    /// Holds the state that ToggleIcons flips; it starts true, so the first toggle removes the
    /// icons.
    /// </summary>
    private bool m_EnabledIcons = true;
    /// <summary>
    /// Distance from each corner at which CreateRoundCorners places its two bevel points.
    /// ClampMagnitude caps it at the edge length, so an edge shorter than this puts the point on
    /// the neighbouring vertex.
    /// </summary>
    public float m_Offset = 0.1f;

    /// <summary>
    /// Three entries per triangle, reused by OptimizedMeshCreation while the triangle count stays
    /// the same.
    /// </summary>
    private List<Vector3> m_CachedVertices = new List<Vector3>();
    private List<int> m_CachedIndices = new List<int>();

    /// <summary>
    /// works out if need to add a meshrenderer or a mesh filter
    /// </summary>
    private void CheckComponents()
    {
        // A field is reassigned only when its component had to be added; otherwise the serialized
        // reference is used as it was set.
        if (GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
            m_MeshRenderer = GetComponent<MeshRenderer>();
        }
        if (GetComponent<MeshFilter>() == null)
        {
            gameObject.AddComponent<MeshFilter>();
            m_MeshFilter = GetComponent<MeshFilter>();
        }
    }

    public void AddPolyPoint()
    {
        AddPoint(ref m_GroundVertexes, IconManager.LabelIcon.Gray);
    }

    private void AddPoint(ref List<Transform> list,IconManager.LabelIcon icon)
    {
    }

    public void CreateContour(List<Transform> points)
    {
        // The contour goes on a new child offset 0.1 on local z, so its lines sit at a different
        // depth from the mesh, which lies at z 0.
        GameObject obj =new GameObject();
        obj.transform.SetParent(transform);
        obj.transform.localPosition = new Vector3(0f,0f, 0.1f);
        LineRendererContours contours = obj.AddComponent<LineRendererContours>();
        contours.SetVertices(points);
        contours.CreateContours();
    }


    public void CreateRoundCorners()
    {
        Transform last = null;
        int number = 0;
        for (int i = 0; i < m_GroundVertexes.Count; i++)
        {
            // Previous and next indices wrap around the list. C# % keeps the sign, so for i = 0
            // the value of a is -1, and the next line turns it into Count - 1.
            int a = (i - 1) % m_GroundVertexes.Count;
            int b = (i + 1) % m_GroundVertexes.Count;

            a = a < 0 ? m_GroundVertexes.Count + a : a;

            var A = new GameObject();
            // A lies on the edge toward the previous vertex and B on the edge toward the next,
            // each at most m_Offset from the corner; e.g. with the corner at (0,0), the previous
            // vertex at (1,0) and an offset of 0.1, A lands at (0.1,0).
            A.transform.position = m_GroundVertexes[i].position - Vector3.ClampMagnitude(m_GroundVertexes[i].position - m_GroundVertexes[a].position, m_Offset);
            A.transform.SetParent(transform);
            // Children are named by a running counter, three per corner, in A, B, C order.
            A.name = number.ToString();
            number++;

            var B = new GameObject();
            B.transform.position = m_GroundVertexes[i].position - Vector3.ClampMagnitude(m_GroundVertexes[i].position - m_GroundVertexes[b].position, m_Offset);
            B.transform.SetParent(transform);
            B.name = number.ToString();
            number++;

            var C = new GameObject();
            Vector3 center = (A.transform.position + B.transform.position) / 2f;
            // C is 60% of the way from the corner to the midpoint of A and B, so the bevel bows
            // slightly toward the original corner instead of cutting straight across.
            C.transform.position = Vector3.Lerp(m_GroundVertexes[i].position, center, 0.6f);
            C.transform.SetParent(transform);
            C.name = number.ToString();
            number++;

            // Each corner adds its points in A, C, B order, running from the incoming edge to the
            // outgoing one. The first corner's A is held back and appended after the loop, so the
            // path starts at C0 and ends at A0, next to where it began.
            if (i != 0)
            {
                m_RoundedGroundVertexes.Add(A.transform);
            }
            else
            {
                last = A.transform;
            }

            m_RoundedGroundVertexes.Add(C.transform);
            m_RoundedGroundVertexes.Add(B.transform);
        }

        m_RoundedGroundVertexes.Add(last);

        CreateContour(m_RoundedGroundVertexes);
    }

    public void OptimizedMeshCreation(List<Transform> GroundPoints,bool useGlobalPosition = false) {
        // The three checks reallocate on a missing, empty or wrong-sized array, so afterwards
        // there is exactly one slot per ground point.
        if (m_ChachedPoints == null)
        {
            m_ChachedPoints = new PolygonPoint[GroundPoints.Count];
        }

        if (m_ChachedPoints.Length == 0)
        {
            m_ChachedPoints = new PolygonPoint[GroundPoints.Count];
        }

        if (m_ChachedPoints.Length != GroundPoints.Count)
        {
            m_ChachedPoints = new PolygonPoint[GroundPoints.Count];
        }

        for (int i = 0; i < m_ChachedPoints.Length; i++)
        {
            if (useGlobalPosition)
            {
                // Only x and y are used and z is dropped; useGlobalPosition picks world
                // coordinates over local ones.
                m_ChachedPoints[i] = new PolygonPoint(GroundPoints[i].position.x, GroundPoints[i].position.y, -1);
            }
            else {
                m_ChachedPoints[i] = new PolygonPoint(GroundPoints[i].localPosition.x, GroundPoints[i].localPosition.y, -1);
            }
        }


        Polygon polygon = new Poly2Tri.Polygon(m_ChachedPoints);

        P2T.Triangulate(polygon);

        int index = 0;
        int verticesIndex = 0;

        // The buffers are overwritten in place when they already hold three entries per triangle;
        // otherwise they are cleared and refilled. For example, 4 points give 2 triangles, so a
        // cached count of 6 is reused.
        var reset = !(polygon.Triangles.Count * 3 == m_CachedVertices.Count);
        if (reset) {
            m_CachedVertices.Clear();
            m_CachedIndices.Clear();
        }

        foreach (DelaunayTriangle item in polygon.Triangles)
        {
            // Each triangle gets three unshared vertices, ordered clockwise from its first point
            // with PointCWFrom, and the indices simply count up 0, 1, 2 and so on.
            TriangulationPoint first = item.Points[0], second = item.PointCWFrom(first), third = item.PointCWFrom(second);
            if (reset) {
                m_CachedVertices.Add(new Vector3(first.Xf, first.Yf, 0));
                m_CachedVertices.Add(new Vector3(second.Xf, second.Yf, 0));
                m_CachedVertices.Add(new Vector3(third.Xf, third.Yf, 0));
                m_CachedIndices.Add(index++);
                m_CachedIndices.Add(index++);
                m_CachedIndices.Add(index++);
            }
            else {
                m_CachedVertices[verticesIndex] = new Vector3(first.Xf, first.Yf, 0); m_CachedIndices[verticesIndex] = index++; verticesIndex++;
                m_CachedVertices[verticesIndex] = new Vector3(second.Xf, second.Yf, 0); m_CachedIndices[verticesIndex] = index++; verticesIndex++;
                m_CachedVertices[verticesIndex] = new Vector3(third.Xf, third.Yf, 0); m_CachedIndices[verticesIndex] = index++; verticesIndex++;
            }
        }
        // A new Mesh is still created on each call, because only the lists are reused. Unlike
        // CreateMesh, it gets no UVs and no recalculated normals.
        var mesh = new Mesh();
        mesh.vertices = m_CachedVertices.ToArray();

        mesh.triangles = m_CachedIndices.ToArray();

        CheckComponents();

        // In play mode the previous shared mesh is destroyed before the swap; in the editor it is
        // left alone, as Unity's Destroy can't be used outside play mode.
        if (Application.isPlaying && m_MeshFilter.sharedMesh != null)
        {
            Destroy(m_MeshFilter.sharedMesh);
        }
        m_MeshFilter.sharedMesh = mesh;
    }

    public void CreateMesh(List<Transform> GroundPoints, bool useGlobalPosition = false)
    {

        // Performs the same triangulation as OptimizedMeshCreation, but with new arrays on every
        // call, and it also adds UVs and normals.
        PolygonPoint[] points = new PolygonPoint[GroundPoints.Count];
        for (int i = 0; i < points.Length; i++)
        {
            if (useGlobalPosition)
            {
                points[i] = new PolygonPoint(GroundPoints[i].position.x, GroundPoints[i].position.y, -1);
            }
            else {
                points[i] = new PolygonPoint(GroundPoints[i].localPosition.x, GroundPoints[i].localPosition.y, -1);
            }
        }

        Polygon polygon = new Poly2Tri.Polygon(points);

        P2T.Triangulate(polygon);


        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();

        List<int> triangles = new List<int>();

        int index = 0;

        foreach (var item in polygon.Triangles)
        {
            TriangulationPoint first = item.Points[0], second = item.PointCWFrom(first), third = item.PointCWFrom(second);

            vertices.Add(new Vector3(first.Xf, first.Yf, 0));
            vertices.Add(new Vector3(second.Xf, second.Yf, 0));
            vertices.Add(new Vector3(third.Xf, third.Yf, 0));

            triangles.Add(index++);
            triangles.Add(index++);
            triangles.Add(index++);

        }


        // Needs at least one triangle, since the bounding box is seeded from vertices[0].
        Vector2 min = new Vector2(vertices[0].x, vertices[0].y);
        Vector2 max = new Vector2(vertices[0].x, vertices[0].y);


        foreach (var item in vertices)
        {
            if (item.x < min.x)
            {
                min.x = item.x;
            }
            if (item.y < min.y)
            {
                min.y = item.y;
            }
            if (item.x > max.x)
            {
                max.x = item.x;
            }
            if (item.y > max.y)
            {
                max.y = item.y;
            }
        }

        foreach (var item in vertices)
        {
            // UVs stretch the x/y bounding box onto 0..1; e.g. with x running from -2 to 2, a
            // vertex at x = 1 gets u = (1 + 2) / 4 = 0.75.
            Vector2 uv = new Vector2((item.x - min.x) / (max.x - min.x), (item.y - min.y) / (max.y - min.y));

            uvs.Add(uv);
        }

        var mesh = new Mesh();

        mesh.vertices = vertices.ToArray();

        mesh.uv = uvs.ToArray();

        mesh.triangles = triangles.ToArray();

        mesh.RecalculateNormals();

        mesh.RecalculateBounds();

        CheckComponents();

        if (Application.isPlaying && m_MeshFilter.sharedMesh != null)
        {
            Destroy(m_MeshFilter.sharedMesh);
        }
        m_MeshFilter.sharedMesh = mesh;
    }

    public void CubicUVMapping()
    {
        var mesh = GetComponent<MeshFilter>().sharedMesh;

        // Only a six-vertex mesh is accepted, which is what CreateMesh produces from a four-point
        // polygon: two triangles with three vertices each.
        if (mesh.vertexCount != 6)
        {
            Debug.Log("Mesh must have 4 vertices! " + mesh.vertexCount);
            return;
        }


        Vector2[] UVs = mesh.uv;

        for (int i = 0; i < UVs.Length; i++)
        {
            Debug.Log("Convert " + UVs[i].x + ":" + UVs[i].y + " to " + new Vector2(Mathf.Round(UVs[i].x), Mathf.Round(UVs[i].y)));
            // Mathf.Round snaps each coordinate to the nearest whole number, so 0..1 UVs become
            // corners, e.g. (0.7, 0.2) becomes (1, 0).
            UVs[i] = new Vector2(Mathf.Round(UVs[i].x), Mathf.Round(UVs[i].y));
        }

        var newmesh = new Mesh();
        newmesh.vertices = mesh.vertices;
        newmesh.uv = UVs;
        newmesh.triangles = mesh.triangles;

        newmesh.RecalculateNormals();

        newmesh.RecalculateBounds();

        CheckComponents();
        m_MeshFilter.sharedMesh = newmesh;
    }

    public void PlanarUVMapping()
    {
        var mesh = GetComponent<MeshFilter>().sharedMesh;


        Vector2[] UVs = mesh.uv;
        Vector3[] verts = mesh.vertices;

        // Finds the x/y bounding box of the current vertices, as CreateMesh does for its UVs.
        Vector3 min = verts[0];
        Vector3 max = verts[0];


        for (int i = 0; i < verts.Length; i++)
        {
            if (verts[i].x < min.x)
            {
                min.x = verts[i].x;
            }
            if (verts[i].y < min.y)
            {
                min.y = verts[i].y;
            }
            if (verts[i].x > max.x)
            {
                max.x = verts[i].x;
            }
            if (verts[i].y > max.y)
            {
                max.y = verts[i].y;
            }
        }

        // The loop runs over the existing UV array, so a mesh that has no UVs keeps none.
        for (int i = 0; i < UVs.Length; i++)
        {
            // The square root of a square is an absolute value, so this gives |x - min| / |max -
            // min|, which is the same 0..1 mapping that CreateMesh uses.
            UVs[i].x = Mathf.Sqrt(Mathf.Pow(verts[i].x - min.x, 2)) / Mathf.Sqrt(Mathf.Pow(max.x - min.x, 2));
            UVs[i].y = Mathf.Sqrt(Mathf.Pow(verts[i].y - min.y, 2)) / Mathf.Sqrt(Mathf.Pow(max.y - min.y, 2));
            Debug.Log(UVs[i]);
        }

        var newmesh = new Mesh();
        newmesh.vertices = mesh.vertices;
        newmesh.uv = UVs;
        newmesh.triangles = mesh.triangles;

        newmesh.RecalculateNormals();

        newmesh.RecalculateBounds();

        CheckComponents();
        m_MeshFilter.sharedMesh = newmesh;
    }


    public void Reset()
    {
        List<Transform> list = new List<Transform>(m_GroundVertexes);
        m_GroundVertexes.Clear();
        for (int i = 0; i < list.Count; i++)
        {
        }
    }
    public void ToggleIcons()
    {
        // The flag flips first, then applies to every ground vertex: it either sets a gray label
        // icon on each one or removes it.
        m_EnabledIcons = !m_EnabledIcons;
        for (int i = 0; i < m_GroundVertexes.Count; i++)
        {
            if (m_EnabledIcons)
            {
                IconManager.SetIcon(m_GroundVertexes[i].gameObject, IconManager.LabelIcon.Gray);
            }
            else
            {
                IconManager.RemoveIcon(m_GroundVertexes[i].gameObject);
            }
        }
    }

}
