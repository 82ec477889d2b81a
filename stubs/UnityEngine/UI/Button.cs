// Stand-in for Unity's UI Button (UnityEngine.UI): a click on an active, interactable button invokes its onClick listeners.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
  public class Button : Selectable, IPointerClickHandler
  {
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    public ButtonClickedEvent onClick
    {
      get { return m_OnClick; }
      set { m_OnClick = value; }
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
      if (!IsActive() || !IsInteractable())
      {
        return;
      }
      m_OnClick.Invoke();
    }
  }
}
