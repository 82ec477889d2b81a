// Stand-in for Unity's Touch (UnityEngine): one finger on the screen in this frame (pixels, origin bottom-left).
namespace UnityEngine
{
  public struct Touch
  {
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
  }
}
