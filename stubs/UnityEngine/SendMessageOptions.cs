// Stand-in for Unity's SendMessageOptions (UnityEngine): whether SendMessage complains when nobody receives it.
namespace UnityEngine
{
  public enum SendMessageOptions
  {
    RequireReceiver = 0,
    DontRequireReceiver = 1
  }
}
