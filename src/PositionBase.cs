/*
 * Keeps two positions for an object: a game position, and the render position the transform
 * actually shows. When App.Instance.ZetSpacing is on, the object registers with a PositionHub
 * obtained from a ZetArrangerRegistrator. While registered, game-position updates keep the current
 * render z and take only x and y. Changes that affect ordering (registration, z, distance, saving)
 * mark the hub dirty. Save hooks move the transform back to the game position before saving.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class PositionBase : InteractableObject
{
    [SerializeField] protected float m_Distance = 0.2f;

    protected float m_InitialDistance;
    protected PositionHub m_PositionHub;
    protected Vector3 m_Position;
    protected Vector3 m_RenderPosition;

    protected override void Awake()
    {
        m_InitialDistance = m_Distance;
    }

    public void RegisterToOrdering()
    {
        // Unregistering first keeps the object from staying with an old hub when it registers
        // again; both positions then start from the current transform.
        if (App.Instance.ZetSpacing && RegisterManager.Instance != null)
        {
            UnregisterFromOrdering();
            var z = RegisterManager.Instance.GetComponent<ZetArrangerRegistrator>();
            m_PositionHub = z.Register(this);
            if (m_PositionHub != null)
            {
                m_PositionHub.SetDirty();
            }

            // Both positions start from the transform, even when Register returned no hub.
            m_Position = m_RenderPosition = transform.position;
        }
    }

    public void UnregisterFromOrdering()
    {
        if (App.Instance.ZetSpacing && m_PositionHub != null && RegisterManager.Instance != null)
        {
            RegisterManager.Instance.GetComponent<ZetArrangerRegistrator>().Unregister(this, m_PositionHub);
            m_PositionHub.SetDirty();
            m_PositionHub = null;
            // Once the hub is dropped, the transform goes back to the game position, discarding
            // the z the render position carried.
            SetRenderPosition(m_Position);
        }
    }

    public void SetGamePosition(Vector3 position)
    {
        Vector3 prev = m_Position;
        m_Position = position;
        if (m_PositionHub == null)
        {
            SetRenderPosition(position);
        }
        else
        {
            // Only a z change marks the hub dirty; moves in x or y keep the existing order.
            if (prev.z != position.z)
            {
                m_PositionHub.SetDirty();
            }
            // The hub's render z is kept and x and y come from the game position, e.g. game
            // (1,2,5) with render z 3 renders at (1,2,3).
            SetRenderPosition(GameObjectHelper.SetZ(m_Position, m_RenderPosition.z));
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        UnregisterFromOrdering();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnregisterFromOrdering();
    }

    public float GetDistance()
    {
        // The distance is scaled by the absolute z scale plus a 0.005 margin, e.g. 0.2 at z scale
        // -2 gives 0.405.
        return m_Distance * Mathf.Abs(transform.localScale.z) + 0.005f;
    }

    public void SetDistance(float d)
    {
        if (m_Distance != d)
        {
            m_Distance = d;
            if (m_PositionHub != null)
            {
                m_PositionHub.SetDirty();
            }
        }
    }

    public Vector3 GetGamePosition()
    {
        return m_Position;
    }

    public Vector3 GetRenderPosition()
    {
        return m_RenderPosition;
    }

    public virtual void SetRenderPosition(Vector3 p)
    {
        
        m_RenderPosition = p;
        transform.position = p;
    }

    public override void PreSave()
    {
        // Before saving, the transform is put back at the game position so the saved transform
        // carries no render z.
        if (m_PositionHub != null)
        {
            SetRenderPosition(m_Position);
        }
    }

    public override void PostSave()
    {
        if (m_PositionHub != null)
        {
            m_PositionHub.SetDirty();
        }
    }

    public PositionHub GetHub()
    {
        return m_PositionHub;
    }

    [Button("Auto calc depth")]
    public void AutoCalc()
    {
        // fix is the largest positive z offset of any child from the object, and dist is the
        // smallest offset. Example: offsets +0.1 and -0.3 give fix 0.1. Children shift back by
        // 0.1, dist becomes -0.4, and the distance becomes 0.4, which logs a warning because it is
        // above 0.05.
        Vector3 iPos = transform.position;
        float dist = float.MaxValue;
        float fix = 0;
        RunChilds<Transform>(t =>
        {
            float d = t.position.z - iPos.z;
            if (d > 0)
            {
                fix = Mathf.Max(fix, d);
            }

            if (dist > d)
            {
                dist = d;
            }
        });
        if (fix > 0)
        {
            dist -= fix;
            RunChilds<Transform>(t =>
            {
                Vector3 p = t.position;
                p.z -= fix;
                t.position = p;
            });
        }

        dist = -dist;
        m_InitialDistance = m_Distance = dist;
        Debug.Log($"{name} {fix} {dist}");
        if (dist > 0.05f)
        {
            Debug.LogWarning($"{name} {fix} {dist}");
        }
    }
}
