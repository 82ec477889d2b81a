// Stand-in for Unity's ScrollRect (UnityEngine.UI), vertical and clamped: a drag moves the content up and down with
// the finger, within the content's height (its top no lower than the scroll view's top, its bottom no higher than
// the scroll view's bottom while it is taller); no inertia.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
  public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
  {
    [SerializeField] private RectTransform m_Content;

    private float m_PointerStart;
    private Vector3 m_ContentStart;

    // The height of the screen point in the scroll view's rectangle.
    private float LocalHeight(PointerEventData eventData)
    {
      Camera camera = GetComponentInParent<Camera>();
      return transform.InverseTransformPoint(camera.ScreenToWorldPoint(eventData.position)).y;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
      m_PointerStart = LocalHeight(eventData);
      m_ContentStart = m_Content.localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
      Rect view = ((RectTransform)transform).rect;
      Rect content = m_Content.rect;
      float top = view.yMax - content.yMax;
      float y = Mathf.Clamp(m_ContentStart.y + LocalHeight(eventData) - m_PointerStart, top, Mathf.Max(top, view.yMin - content.yMin));
      m_Content.localPosition = new Vector3(m_ContentStart.x, y, m_ContentStart.z);
    }
  }
}
