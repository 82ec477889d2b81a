// Stand-in for Unity's Mesh (UnityEngine): keeps vertices, triangles, uvs, colours and normals; bounds and normals are
// worked out from the vertices as Unity does.
namespace UnityEngine
{
  public sealed class Mesh : Object
  {
    private Vector3[] m_Vertices = new Vector3[0];
    private int[] m_Triangles = new int[0];
    private Vector2[] m_Uv = new Vector2[0];
    private Color32[] m_Colors32 = new Color32[0];
    private Vector3[] m_Normals = new Vector3[0];
    private Bounds m_Bounds;

    public Mesh()
    {
      name = string.Empty;
    }

    public Vector3[] vertices
    {
      get { return (Vector3[])m_Vertices.Clone(); }
      set
      {
        m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
        RecalculateBounds();
      }
    }

    public int vertexCount
    {
      get { return m_Vertices.Length; }
    }

    public int[] triangles
    {
      get { return (int[])m_Triangles.Clone(); }
      // This stub takes indices beyond vertexCount without complaint, while Unity logs an error
      // and refuses a triangle array that points at missing vertices.
      set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; }
    }

    public Vector2[] uv
    {
      get { return (Vector2[])m_Uv.Clone(); }
      set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
    }

    public Color32[] colors32
    {
      get { return (Color32[])m_Colors32.Clone(); }
      set { m_Colors32 = value != null ? (Color32[])value.Clone() : new Color32[0]; }
    }

    public Vector3[] normals
    {
      get { return (Vector3[])m_Normals.Clone(); }
      set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
    }

    public Bounds bounds
    {
      get { return m_Bounds; }
    }

    /// <summary>
    /// The empty body changes no mesh data here, just as in Unity, where the call only hints that
    /// the mesh will be updated often.
    /// </summary>
    public void MarkDynamic()
    {
    }

    public void RecalculateBounds()
    {
      if (m_Vertices.Length == 0)
      {
        m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
        return;
      }
      Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
      for (int i = 1; i < m_Vertices.Length; i++)
      {
        b.Encapsulate(m_Vertices[i]);
      }
      m_Bounds = b;
    }

    // Each vertex normal is the normalised sum of the face normals of the triangles that use it.
    public void RecalculateNormals()
    {
      Vector3[] sums = new Vector3[m_Vertices.Length];
      for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
      {
        int a = m_Triangles[i];
        int b = m_Triangles[i + 1];
        int c = m_Triangles[i + 2];
        Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
        sums[a] += face;
        sums[b] += face;
        sums[c] += face;
      }
      for (int i = 0; i < sums.Length; i++)
      {
        sums[i] = sums[i].normalized;
      }
      m_Normals = sums;
    }
  }
}
