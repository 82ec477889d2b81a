// Stand-in for Unity's RectTransform (UnityEngine): a Transform with a rectangle: anchors, pivot, sizeDelta,
// anchoredPosition and offsets, with Unity's relations between them (anchoredPosition is the pivot's offset
// from the anchor point in the parent's rectangle; a parent that is no RectTransform counts as size zero).
namespace UnityEngine
{
  /// <summary>
  /// Unity's RectTransform also has anchoredPosition3D, GetLocalCorners, GetWorldCorners,
  /// SetSizeWithCurrentAnchors and SetInsetAndSizeFromParentEdge, and none of them exist in this
  /// stub.
  /// </summary>
  public sealed class RectTransform : Transform
  {
    internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
    internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
    internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
    internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

    public Vector2 anchorMin
    {
      get { return m_AnchorMin; }
      set { KeepAnchored(() => m_AnchorMin = value); }
    }

    public Vector2 anchorMax
    {
      get { return m_AnchorMax; }
      set { KeepAnchored(() => m_AnchorMax = value); }
    }

    public Vector2 pivot
    {
      get { return m_Pivot; }
      set { KeepAnchored(() => m_Pivot = value); }
    }

    public Vector2 sizeDelta
    {
      get { return m_SizeDelta; }
      set { KeepAnchored(() => m_SizeDelta = value); }
    }

    // Changing anchors, pivot or size keeps anchoredPosition, as Unity does.
    private void KeepAnchored(System.Action change)
    {
      Vector2 anchored = anchoredPosition;
      change();
      anchoredPosition = anchored;
    }

    private Rect ParentRect()
    {
      RectTransform parentRect = m_Parent as RectTransform;
      return parentRect != null ? parentRect.rect : new Rect(0f, 0f, 0f, 0f);
    }

    private Vector2 AnchorReference()
    {
      Rect parentRect = ParentRect();
      Vector2 anchor = new Vector2(m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x, m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y);
      return new Vector2(parentRect.x + parentRect.width * anchor.x, parentRect.y + parentRect.height * anchor.y);
    }

    public Vector2 anchoredPosition
    {
      get
      {
        Vector2 reference = AnchorReference();
        return new Vector2(m_LocalPosition.x - reference.x, m_LocalPosition.y - reference.y);
      }
      set
      {
        Vector2 reference = AnchorReference();
        localPosition = new Vector3(value.x + reference.x, value.y + reference.y, m_LocalPosition.z);
      }
    }

    public Rect rect
    {
      get
      {
        Rect parentRect = ParentRect();
        float width = parentRect.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
        float height = parentRect.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
        return new Rect(-m_Pivot.x * width, -m_Pivot.y * height, width, height);
      }
    }

    public Vector2 offsetMin
    {
      get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
      set
      {
        Vector2 offset = value - offsetMin;
        Vector2 anchored = anchoredPosition;
        m_SizeDelta -= offset;
        anchoredPosition = anchored + Vector2.Scale(offset, Vector2.one - m_Pivot);
      }
    }

    public Vector2 offsetMax
    {
      get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
      set
      {
        Vector2 offset = value - offsetMax;
        Vector2 anchored = anchoredPosition;
        m_SizeDelta += offset;
        anchoredPosition = anchored + Vector2.Scale(offset, m_Pivot);
      }
    }

    internal override void CopyLocalFrom(Transform source)
    {
      RectTransform rectSource = source as RectTransform;
      if (rectSource != null)
      {
        m_AnchorMin = rectSource.m_AnchorMin;
        m_AnchorMax = rectSource.m_AnchorMax;
        m_Pivot = rectSource.m_Pivot;
        m_SizeDelta = rectSource.m_SizeDelta;
      }
      base.CopyLocalFrom(source);
    }
  }
}
