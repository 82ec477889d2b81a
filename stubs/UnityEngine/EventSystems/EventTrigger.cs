// Stand-in for Unity's EventTrigger and EventTriggerType (UnityEngine.EventSystems): a list of entries, each an event
// kind with a callback; a pointer event on the object invokes the callbacks of the entries of its kind.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
  public enum EventTriggerType
  {
    PointerEnter = 0,
    PointerExit = 1,
    PointerDown = 2,
    PointerUp = 3,
    PointerClick = 4,
    Drag = 5,
    Drop = 6,
    Scroll = 7,
    UpdateSelected = 8,
    Select = 9,
    Deselect = 10,
    Move = 11,
    InitializePotentialDrag = 12,
    BeginDrag = 13,
    EndDrag = 14,
    Submit = 15,
    Cancel = 16
  }

  /// <summary>
  /// Only the five pointer handlers exist in this stub, so entries of any other EventTriggerType
  /// never fire; Unity's EventTrigger also forwards drag, drop, scroll, select, move, submit and
  /// cancel events.
  /// </summary>
  public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
  {
    [Serializable]
    public class TriggerEvent : UnityEvent<BaseEventData>
    {
    }

    [Serializable]
    public class Entry
    {
      public EventTriggerType eventID = EventTriggerType.PointerClick;
      public TriggerEvent callback = new TriggerEvent();
    }

    [SerializeField]
    private List<Entry> m_Delegates;

    public List<Entry> triggers
    {
      get
      {
        if (m_Delegates == null)
        {
          m_Delegates = new List<Entry>();
        }
        return m_Delegates;
      }
      set { m_Delegates = value; }
    }

    private void Execute(EventTriggerType id, BaseEventData eventData)
    {
      List<Entry> entries = new List<Entry>(triggers);
      foreach (Entry entry in entries)
      {
        if (entry.eventID == id && entry.callback != null)
        {
          entry.callback.Invoke(eventData);
        }
      }
    }

    public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
    public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
    public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
    public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
    public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
  }
}
