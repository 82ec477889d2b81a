// Stand-in for Unity's MeshRenderer (UnityEngine): a Renderer whose shape is the MeshFilter's mesh.
namespace UnityEngine
{
  public class MeshRenderer : Renderer
  {
    internal override Bounds GetLocalBounds()
    {
      MeshFilter filter = GetComponent<MeshFilter>();
      if (filter != null && filter.sharedMesh != null)
      {
        return filter.sharedMesh.bounds;
      }
      return base.GetLocalBounds();
    }
  }
}
