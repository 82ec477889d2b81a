/*
 * A clip area on a movable transform that reports two rectangles measured at its Awake position,
 * and hides itself by shrinking and moving away.
 */
using UnityEngine;

public class CameraClipEntity: InteractableObject
{
    [SerializeField] protected Vector2 m_Size;
    [SerializeField] protected Vector2 m_PhysicBodiesAffectSize;

    protected Vector3 m_InitialPosition;

    protected override void Awake()
    {
        base.Awake();
        m_InitialPosition = transform.localPosition;
    }

    public void SetSize(Vector2 s)
    {
        m_Size = s;
    }

    public Rect GetRect()
    {
        Vector3 local = transform.localPosition;
        // The transform is put back at its Awake local position, measured, then restored, so
        // scrolling or the hide offset never shifts the rect. Example: a world centre of (3, 4)
        // with m_Size (2, 2) gives a Rect at (2, 3) that is 2 by 2.
        transform.localPosition = m_InitialPosition;
        Rect rect =  new Rect((Vector2)transform.position - .5f * m_Size, m_Size);
        transform.localPosition = local;
        return rect;
    }

    public Rect GetPhysicBodiesRect()
    {
        Vector3 local = transform.localPosition;
        transform.localPosition = m_InitialPosition;
        Rect rect =  new Rect((Vector2)transform.position - .5f * m_PhysicBodiesAffectSize, m_PhysicBodiesAffectSize);
        transform.localPosition = local;
        return rect;
    }

    protected bool m_AveilabilityStatus = true;

    public void SetEnabled(bool e)
    {
        // This only acts on a change; hiding uses zero scale and a move 2000 units up and to z
        // 2000, after which child physics bodies are refreshed.
        if (m_AveilabilityStatus != e) {
            transform.localScale = e ? Vector3.one : Vector3.zero;
            transform.localPosition = e ? m_InitialPosition : new Vector3(m_InitialPosition.x, m_InitialPosition.y + 2000, 2000);

            RunChilds <PhysicsBody> (b => { b.Refresh(); });
            m_AveilabilityStatus = e;
        }
    }

    public override void ResetState()
    {
        m_AveilabilityStatus = true;

        transform.localScale = Vector3.one;
        transform.localPosition = m_InitialPosition;
    }
}
