// Stand-in for Unity's TouchPhase (UnityEngine): what a finger did in this frame.
namespace UnityEngine
{
  public enum TouchPhase
  {
    Began = 0,
    Moved = 1,
    Stationary = 2,
    Ended = 3,
    Canceled = 4
  }
}
