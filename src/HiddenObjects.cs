/*
 * Temporarily moves transforms under one destination transform and later restores them exactly.
 * AddTransform stores the original parent and local position, rotation and scale, keyed by the
 * transform. It then reparents the transform, resets it, shifts the game positions of its
 * DynamicPosition children and disables its physics bodies. RemoveTransform undoes each of these
 * steps from the stored record. A repeated add, or a remove for a transform that was never added,
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Snapshot of a transform's placement, taken before it is moved and used to put it back.
/// </summary>
public class HiddenTransformEntity
{
    public Transform m_Parent;
    public Vector3 m_LocalPosition;
    public Vector3 m_LocalRotation;
    public Vector3 m_LocalScale;
}
public class HiddenObjects : AdvancedMonoBehaviour
{
    public static HiddenObjects Instance;

    [SerializeField]
    protected Transform m_Destination;

    protected Dictionary<Transform, HiddenTransformEntity> m_Entities = new Dictionary<Transform, HiddenTransformEntity>();
    void Awake()
    {
        InstanceStart(ref Instance);
    }
    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public void AddTransform(Transform t)
    {
        if (!m_Entities.ContainsKey(t))
        {
            HiddenTransformEntity e = new HiddenTransformEntity();
            e.m_Parent = t.parent;
            e.m_LocalPosition = t.localPosition;
            e.m_LocalRotation = t.localEulerAngles;
            e.m_LocalScale = t.localScale;
            m_Entities[t] = e;

            t.parent = m_Destination;
            GameObjectHelper.Identity(t);
            
            StaticRunChilds<BehaviourModelBase>(t, b =>
            {
                b.PreSave();
            });
            // Game positions are shifted by the destination's world position. With the destination
            // at (100, 0, 0), a game position of (105, 2, 0) becomes (5, 2, 0), and
            // RemoveTransform adds the same 100 back. Only children that have a hub are adjusted.
            Vector3 dif = m_Destination.position;
            StaticRunChilds<DynamicPosition>(t, p =>
            {
                if (p.GetHub() != null)
                {
                    Vector3 v = p.GetGamePosition();
                    v -= dif;
                    p.SetGamePosition(v);
                    p.SetRenderPosition(v);
                }
            });

            StaticRunChilds<StaticPosition>(t, p =>
            {
                p.RefreshByLocalPosition();
            });

            StaticRunChilds<PhysicsBody>(t, b =>
            {
                // The key is this component's hash code, and RemoveTransform uses the same key to
                // re-enable the bodies.
                b.EnableBy(false, GetHashCode().ToString());
            });
        }

    }
    public void RemoveTransform(Transform t)
    {
        if (m_Entities.ContainsKey(t))
        {
            HiddenTransformEntity e = m_Entities[t];
            // The entry is removed before restoring, so a later AddTransform records the restored
            // placement afresh.
            m_Entities.Remove(t);

            t.parent = e.m_Parent;
            t.localPosition = e.m_LocalPosition;
            t.localEulerAngles = e.m_LocalRotation;
            t.localScale = e.m_LocalScale;
            Vector3 dif = m_Destination.position;
            StaticRunChilds<DynamicPosition>(t, p =>
            {
                if (p.GetHub() != null)
                {
                    Vector3 v = p.GetGamePosition();
                    v += dif;
                    p.SetGamePosition(v);
                    p.SetRenderPosition(v);
                }
            });

            StaticRunChilds<StaticPosition>(t, p =>
            {
                p.RefreshByLocalPosition();
            });

            StaticRunChilds<PhysicsBody>(t, b =>
            {
                b.EnableBy(true, GetHashCode().ToString());
            });
        }
    }
}
