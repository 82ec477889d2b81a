// Stand-in for Unity's PlayableDirector (UnityEngine.Playables): the namespace the game imports; the director is not
// called by the game, so it holds nothing.
namespace UnityEngine.Playables
{
  public class PlayableDirector : Behaviour
  {
  }
}
