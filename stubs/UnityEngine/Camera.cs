// Stand-in for Unity's Camera (UnityEngine): an orthographic camera that converts between screen pixels,
// viewport (0..1 within its rect) and world points with its orthographicSize, aspect and transform.
// Nothing is drawn.
namespace UnityEngine
{
  public class Camera : Behaviour
  {
    private float m_OrthographicSize = 5f;
    private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
    private float m_Aspect;
    private bool m_AspectSet;

    public float nearClipPlane = 0.3f;

    // The first enabled camera on an active object tagged "MainCamera".
    public static Camera main
    {
      get
      {
        foreach (GameObject go in EngineLoop.s_GameObjects)
        {
          if (go.m_Destroyed || go.tag != "MainCamera" || !go.activeInHierarchy)
          {
            continue;
          }
          Camera camera = go.GetComponent<Camera>();
          if (camera != null && camera.enabled)
          {
            return camera;
          }
        }
        return null;
      }
    }

    public float orthographicSize
    {
      get { return m_OrthographicSize; }
      set { m_OrthographicSize = value; }
    }

    // Viewport rectangle in 0..1 screen units.
    public Rect rect
    {
      get { return m_Rect; }
      set { m_Rect = value; }
    }

    public Rect pixelRect
    {
      get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
    }

    // Width over height of the pixel rectangle, unless set.
    public float aspect
    {
      get
      {
        if (m_AspectSet)
        {
          return m_Aspect;
        }
        Rect pixels = pixelRect;
        return pixels.height > 0f ? pixels.width / pixels.height : 1f;
      }
      set
      {
        m_Aspect = value;
        m_AspectSet = true;
      }
    }

    public Vector3 ScreenToViewportPoint(Vector3 position)
    {
      Rect pixels = pixelRect;
      return new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z);
    }

    public Vector3 ViewportToScreenPoint(Vector3 position)
    {
      Rect pixels = pixelRect;
      return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
    }

    // z of the viewport point is the distance in front of the camera.
    public Vector3 ViewportToWorldPoint(Vector3 position)
    {
      Vector3 local = new Vector3((position.x * 2f - 1f) * m_OrthographicSize * aspect, (position.y * 2f - 1f) * m_OrthographicSize, position.z);
      return transform.position + transform.rotation * local;
    }

    public Vector3 WorldToViewportPoint(Vector3 position)
    {
      Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
      return new Vector3(local.x / (m_OrthographicSize * aspect) * 0.5f + 0.5f, local.y / m_OrthographicSize * 0.5f + 0.5f, local.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
      return ViewportToWorldPoint(ScreenToViewportPoint(position));
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
      return ViewportToScreenPoint(WorldToViewportPoint(position));
    }

    public Ray ScreenPointToRay(Vector3 position)
    {
      Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
      return new Ray(origin, transform.forward);
    }
  }
}
