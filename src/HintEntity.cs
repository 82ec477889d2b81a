/*
 * A tracked hint that loads a prefab from the Hints resources folder, grows it from zero to the
 * given scale, and mirrors it horizontally when it would leave the camera view. Its length comes
 * from the clip of an Animation among its children, or is 2 seconds if there is none. LateUpdate
 * reports the hint's key to HintsManager once, after the animation has played. The entity stays
 * alive until its object is gone or the shrink tween started by Stop has finished.
 */
using UnityEngine;

public class HintEntity : TrackingManagerEntityBase
{
    protected string m_PrefabName;
    protected string m_Key;
    /// <summary>
    /// Ensures HintsManager.Add runs only once per entity.
    /// </summary>
    protected bool m_KeyRegistered;
    protected bool m_Destruct;

    protected GameObject m_Object;
    protected Transform m_DynamicObject;
    protected float m_AnimationLength;
    protected bool m_Right;
    protected Transform m_AnimationTransform;
    protected float m_Scale;
    public HintEntity(Transform root, Transform parent, Transform dO, string prefabName, string key, float delay, float scale)
    {
        m_Scale = scale;
        m_DynamicObject = dO;
        m_PrefabName = prefabName;
        m_Key = key;
        Construct(root, parent, delay, 1073741824f);
    }
    protected override void CreateObject()
    {
        var p = Resources.Load<GameObject>("Hints/" + m_PrefabName);
        m_Object = Object.Instantiate(p);
        m_Object.transform.parent = m_Parent;
        m_Object.transform.localScale = Vector3.zero;
        TweenAdaptive.Begin(m_Object).LocalScale(m_Scale * Vector3.one, 0.3f, true).Go();
        m_AnimationLength = 2;
        AdvancedMonoBehaviour.StaticRunChilds<Animation>(m_Object.transform, a =>
        {
            // If there are several child Animations, the last one visited sets the length and the
            // animation transform.
            m_AnimationLength = a[a.clip.name].length;
            m_AnimationTransform = a.transform;
        });
    }
    protected override void SetPosition(Vector3 position)
    {
        bool r = m_Right;
        Vector3 pos = GetPosition(position);
        CameraControll c = CameraControll.Instance;
        if (c != null)
        {
            // The probe point sits 1.95 units to the right when mirrored and 1.6 units to the left
            // otherwise. The hint flips right when the probe's viewport x falls below 0, and flips
            // back when it rises above 1.
            Vector3 cp = c.GetCamera().WorldToViewportPoint(pos + (m_Right ? new Vector3(1.95f, 0, 0) : new Vector3(-1.6f, 0, 0)));
            if (cp.x < 0 && !m_Right)
                m_Right = true;
            if (cp.x > 1 && m_Right)
                m_Right = false;
        }


        m_Object.transform.position = GetPosition(position);
        // The scale is tweened only when the side changes; a negative x scale mirrors the hint
        // while it is on the right.
        if (r != m_Right)
        {
            TweenAdaptive.Begin(m_Object).LocalScale(m_Scale * new Vector3(m_Right ? -1 : 1, 1, 1), 0.3f, true).Go();
        }
    }
    /// <summary>
    /// When mirrored, x is reflected about the dynamic object. With the object at x = 10 and a
    /// position x of 12, the result has x = 8, and y and z are unchanged.
    /// </summary>
    protected Vector3 GetPosition(Vector3 position)
    {
        if (m_Right)
        {
            Vector3 c = m_DynamicObject.position;
            Vector3 d = position - c;
            d.x = -d.x;
            return new Vector3(c.x + d.x, position.y, position.z);
        }
        return position;
    }
    public override void Destroy()
    {
        if (m_Object != null)
        {
            Object.Destroy(m_Object);
            m_Object = null;
        }
    }

    public void Stop()
    {
        if (m_Object != null)
        {
            TweenAdaptive.Begin(m_Object).LocalScale(Vector3.zero, 0.3f, true).FinishMethod(() =>
            {
                m_Destruct = true;
            }).Go();
        }
    }
    public override bool LateUpdate()
    {
        bool r = base.LateUpdate();

        // With a 2-second clip and no delay, the key is registered once more than 2.4 seconds have
        // passed since m_Time.
        if (Time.time - m_Time - m_InitialDelay - 0.4f > m_AnimationLength && !m_KeyRegistered)
        {
            m_KeyRegistered = true;
            HintsManager.Instance.Add(m_Key);
        }

        if (r)
            r = m_Object != null && !m_Destruct;
        return r;
    }

    public float GetLength()
    {
        return m_AnimationLength;
    }
}
