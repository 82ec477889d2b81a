// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): the namespace the game imports; the agent is not called by the
// game, so it holds nothing.
namespace UnityEngine.AI
{
  public class NavMeshAgent : Behaviour
  {
  }
}
