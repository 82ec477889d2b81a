// Stand-in for Unity's ResourceRequest (UnityEngine): the answer to Resources.LoadAsync; done a frame later.
namespace UnityEngine
{
  public class ResourceRequest : AsyncOperation
  {
    private readonly Object m_Asset;

    internal ResourceRequest(Object asset) : base(null)
    {
      m_Asset = asset;
    }

    public Object asset
    {
      get { return m_Asset; }
    }
  }
}
