// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): kept for its enabled switch; when it is disabled the UI
// gets no pointer events (whoever hands pointer events to the UI checks it first).
namespace UnityEngine.EventSystems
{
  public class EventSystem : UIBehaviour
  {
  }
}
