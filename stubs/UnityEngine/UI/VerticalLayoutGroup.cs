// Stand-in for Unity's VerticalLayoutGroup (UnityEngine.UI) with its children aligned upper centre: after Update
// in each frame, the active children stand one below another from the top of the rectangle, each at its own
// height and that much spacing apart, centred across.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
  public class VerticalLayoutGroup : UIBehaviour
  {
    [SerializeField] private float m_Spacing;

    protected void LateUpdate()
    {
      float top = 0f;
      foreach (Transform child in transform)
      {
        RectTransform rt = child as RectTransform;
        if (rt == null || !child.gameObject.activeSelf)
        {
          continue;
        }
        rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 1f);
        Vector2 size = rt.sizeDelta;
        rt.anchoredPosition = new Vector2(size.x * (rt.pivot.x - 0.5f), -top - size.y * (1f - rt.pivot.y));
        top += size.y + m_Spacing;
      }
    }
  }
}
