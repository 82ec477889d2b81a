// Stand-in for Unity's MeshFilter (UnityEngine): holds the mesh of the object; reading mesh gives the object its own copy.
namespace UnityEngine
{
  public sealed class MeshFilter : Component
  {
    private Mesh m_Mesh;
    private bool m_MeshInstanced;

    public Mesh sharedMesh
    {
      get { return m_Mesh; }
      set
      {
        m_Mesh = value;
        m_MeshInstanced = false;
      }
    }

    public Mesh mesh
    {
      get
      {
        if (m_Mesh == null)
        {
          m_Mesh = new Mesh();
          m_MeshInstanced = true;
        }
        else if (!m_MeshInstanced)
        {
          string meshName = m_Mesh.name;
          m_Mesh = Instantiate(m_Mesh);
          m_Mesh.name = meshName + " Instance";
          m_MeshInstanced = true;
        }
        return m_Mesh;
      }
      set
      {
        m_Mesh = value;
        m_MeshInstanced = true;
      }
    }
  }
}
