// Stand-in for Unity's SkinnedMeshRenderer (UnityEngine): a Renderer holding its own mesh; no skinning is done.
namespace UnityEngine
{
  public class SkinnedMeshRenderer : Renderer
  {
    private Mesh m_Mesh;

    public Mesh sharedMesh
    {
      get { return m_Mesh; }
      set { m_Mesh = value; }
    }

    internal override Bounds GetLocalBounds()
    {
      return m_Mesh != null ? m_Mesh.bounds : base.GetLocalBounds();
    }
  }
}
