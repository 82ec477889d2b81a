// Stand-in for Unity's YieldInstruction (UnityEngine): base of what a coroutine may yield to wait.
namespace UnityEngine
{
  public class YieldInstruction
  {
  }
}
