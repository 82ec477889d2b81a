/*
 * Makes a draggable object fall when it is released, and plays pick and drop sounds from its
 * DataGravityObject parameters. The falling itself is delegated to GravityManager, and every path
 * is gated by m_UseGravity and the m_DisabledGravity parameter flag.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectBottom))]
public class GravityObject : MovingObject {

    /// <summary>
    /// Reinterprets the shared parameter object, so assigning any other DataObject type makes this
    /// cast throw.
    /// </summary>
    public new DataGravityObject m_Parameters
    {
        get { return (DataGravityObject)m_ParameterObject; }
    }

    [HideInInspector]
    public bool m_UseGravity = true;

    [HideInInspector]
    public bool m_IsFalling = false;

    public UITweener.OnFinished m_HitGroundDelegate;


    /// <summary>
    /// Applies gravity silently on start when the parameters ask for it, so objects settle without
    /// a drop sound.
    /// </summary>
    public override void Start()
    {
        base.Start();
        if(m_UseGravity && m_Parameters.m_FallOnStart && !m_Parameters.m_DisabledGravity)
            ApplyGravity(false);
    }

    /// <summary>
    /// Writes the flag on every GravityObject attached to this GameObject, keeping sibling
    /// components consistent.
    /// </summary>
    public void EnableGravity(bool value) {
        GravityObject[] objs = gameObject.GetComponents<GravityObject>();
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].m_UseGravity = value;
        }
        m_UseGravity = value;
    }

    public void SetFalling(bool value) {
        GravityObject[] objs = gameObject.GetComponents<GravityObject>();
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].m_IsFalling = value;
        }
        m_IsFalling = value;
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        PickSound();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);

        if (m_UseGravity && !m_Parameters.m_DisabledGravity)
        {
            ApplyGravity(true);
        }
    }

    /// <summary>
    /// Checks m_DisabledGravity again, so direct callers also respect the parameter.
    /// </summary>
    public virtual void ApplyGravity(bool withsound = true)
    {
        if(!m_Parameters.m_DisabledGravity)
            GravityManager.ApplyGravity(this, withsound);
    }

    public virtual void PickSound() {
        SoundManager.Instance.CreateAudio(m_Parameters.m_PickedSound.m_SoundEnum, 0, false, transform);
    }

    public virtual void DropSound()
    {
        SoundManager.Instance.CreateAudio(m_Parameters.m_DropedSound.m_SoundEnum, 0, false, transform);
    }

    /// <summary>
    /// The pick sound plays before the base handler here, whereas ActionDown plays it after base.
    /// </summary>
    public override void OnActionDownReceived()
    {
        PickSound();
        base.OnActionDownReceived();
    }

    public override void OnActionUpReceived()
    {
        base.OnActionUpReceived();
        if (m_UseGravity && !m_Parameters.m_DisabledGravity)
        {
            ApplyGravity(true);
        }
    }
}
