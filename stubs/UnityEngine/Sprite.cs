// Stand-in for Unity's Sprite (UnityEngine): a rectangle of a texture with a pivot and pixels-per-unit; its mesh is a
// plain quad over that rectangle.
namespace UnityEngine
{
  public sealed class Sprite : Object
  {
    private Texture2D m_Texture;
    private Rect m_Rect;
    // Pivot in pixels from the rectangle's bottom-left corner.
    private Vector2 m_Pivot;
    private float m_PixelsPerUnit = 100f;
    private bool m_Packed;

    // The pivot is given as a fraction of the rectangle; 100 pixels make one world unit.
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
    {
      Sprite sprite = new Sprite();
      sprite.m_Texture = texture;
      sprite.m_Rect = rect;
      sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
      sprite.name = string.Empty;
      return sprite;
    }

    // Whether the sprite sits in a packed atlas; a sprite made at run time does not.
    public bool packed
    {
      get { return m_Packed; }
    }

    public Texture2D texture
    {
      get { return m_Texture; }
    }

    public Rect rect
    {
      get { return m_Rect; }
    }

    public Rect textureRect
    {
      get { return m_Rect; }
    }

    public float pixelsPerUnit
    {
      get { return m_PixelsPerUnit; }
    }

    public Bounds bounds
    {
      get
      {
        Vector2 size = new Vector2(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit);
        Vector2 center = new Vector2(size.x * 0.5f - m_Pivot.x / m_PixelsPerUnit, size.y * 0.5f - m_Pivot.y / m_PixelsPerUnit);
        return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
      }
    }

    public Vector2[] vertices
    {
      get
      {
        Bounds b = bounds;
        return new Vector2[]
        {
          new Vector2(b.min.x, b.max.y),
          new Vector2(b.max.x, b.max.y),
          new Vector2(b.min.x, b.min.y),
          new Vector2(b.max.x, b.min.y)
        };
      }
    }

    public ushort[] triangles
    {
      get { return new ushort[] { 0, 1, 3, 3, 2, 0 }; }
    }

    public Vector2[] uv
    {
      get
      {
        float w = m_Texture != null && m_Texture.width > 0 ? m_Texture.width : 1f;
        float h = m_Texture != null && m_Texture.height > 0 ? m_Texture.height : 1f;
        float xMin = m_Rect.xMin / w;
        float xMax = m_Rect.xMax / w;
        float yMin = m_Rect.yMin / h;
        float yMax = m_Rect.yMax / h;
        return new Vector2[]
        {
          new Vector2(xMin, yMax),
          new Vector2(xMax, yMax),
          new Vector2(xMin, yMin),
          new Vector2(xMax, yMin)
        };
      }
    }
  }
}
