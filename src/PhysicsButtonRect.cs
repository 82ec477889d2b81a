/*
 * Pins this transform to a screen corner chosen by m_Left and m_Top, inset by m_Distance world
 * units. Update checks the screen size every frame but repositions only when the size changes.
 * SetDistance clears the cached size to force a reposition straight away.
 */
using UnityEngine;

public class PhysicsButtonRect : AdvancedMonoBehaviour
{
    [SerializeField]
    protected bool m_Left;
    [SerializeField]
    protected bool m_Top;
    [SerializeField]
    protected Vector2 m_Distance;
    protected Int2 m_Screen;

    public override void Start()
    {
        Refresh();
    }

    private void Update()
    {
        Refresh();
    }

    protected void Refresh()
    {
        Int2 screen = new Int2(Screen.width, Screen.height);

        if(screen != m_Screen)
        {
            m_Screen = screen;
            
            Vector2 screenPoint = Vector2.zero;

            // The corner starts at screen (0, 0), bottom left, and moves to the right or top edge
            // as the flags select.
            if(!m_Left)
            {
                screenPoint.x = Screen.width;
            }
            if(m_Top)
            {
                screenPoint.y = Screen.height;
            }

            Vector3 position = CameraControll.Instance.GetCamera().ScreenToWorldPoint(screenPoint);
            // The sign flips cancel out so that a positive m_Distance always moves inward: on the
            // left the x inset is added, and on the right it is subtracted.
            Vector2 dist = -m_Distance;

            if(!m_Left)
            {
                dist.x = -dist.x;
            }
            if(m_Top)
            {
                dist.y = -dist.y;
            }

            position = position + new Vector3(-dist.x, -dist.y, 0.0f);

            transform.position = position;
        }
    }

    public Vector2 GetDistance()
    {
        return m_Distance;
    }

    public void SetDistance(Vector2 d)
    {
        m_Distance = d;
        // A zero cached size differs from any real screen size, so Refresh recomputes.
        m_Screen = Int2.zero;
        Refresh();
    }
}
