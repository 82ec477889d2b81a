// Stand-in for Unity's UI Image (UnityEngine.UI): keeps its sprite; SetNativeSize sizes the rectangle to the sprite.
namespace UnityEngine.UI
{
  public class Image : MaskableGraphic
  {
    [SerializeField] private Sprite m_Sprite;

    public Sprite sprite
    {
      get { return m_Sprite; }
      set { m_Sprite = value; }
    }

    // The sprite's pixel size at the canvas's 100 reference pixels per unit.
    public override void SetNativeSize()
    {
      RectTransform rt = rectTransform;
      if (m_Sprite == null || rt == null)
      {
        return;
      }
      float scale = 100f / m_Sprite.pixelsPerUnit;
      rt.anchorMax = rt.anchorMin;
      rt.sizeDelta = new Vector2(m_Sprite.rect.width * scale, m_Sprite.rect.height * scale);
    }
  }
}
