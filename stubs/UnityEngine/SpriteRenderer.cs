// Stand-in for Unity's SpriteRenderer (UnityEngine): keeps sprite, colour, flips and mask interaction; nothing is drawn.
namespace UnityEngine
{
  /// <summary>
  /// Settings are only stored here; bounds come from the sprite, or from the base renderer when no
  /// sprite is set.
  /// </summary>
  public sealed class SpriteRenderer : Renderer
  {
    private Sprite m_Sprite;
    private Color m_Color = Color.white;
    private bool m_FlipX;
    private bool m_FlipY;
    private SpriteMaskInteraction m_MaskInteraction;

    public Sprite sprite
    {
      get { return m_Sprite; }
      set { m_Sprite = value; }
    }

    public Color color
    {
      get { return m_Color; }
      set { m_Color = value; }
    }

    public bool flipX
    {
      get { return m_FlipX; }
      set { m_FlipX = value; }
    }

    public bool flipY
    {
      get { return m_FlipY; }
      set { m_FlipY = value; }
    }

    public SpriteMaskInteraction maskInteraction
    {
      get { return m_MaskInteraction; }
      set { m_MaskInteraction = value; }
    }

    internal override Bounds GetLocalBounds()
    {
      return m_Sprite != null ? m_Sprite.bounds : base.GetLocalBounds();
    }
  }
}
