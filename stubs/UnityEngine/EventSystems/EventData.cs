// Stand-in for Unity's BaseEventData and PointerEventData (UnityEngine.EventSystems): what a UI event carries.
namespace UnityEngine.EventSystems
{
  public class BaseEventData
  {
    public BaseEventData(EventSystem eventSystem)
    {
    }
  }

  public class PointerEventData : BaseEventData
  {
    public PointerEventData(EventSystem eventSystem) : base(eventSystem)
    {
    }

    // The screen point of the touch in this frame.
    public Vector2 position { get; set; }
  }
}
