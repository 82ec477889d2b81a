/*
 * Hinged door that swings about local Y between m_InitAngle (closed) and m_TargetAngle (open),
 * with a separate collider for each pose. A non-silent toggle hides physics on m_HiddenObjects,
 * disables both colliders and tweens for 0.5 s. Only when that tween completes does
 * RefreshColliders enable the collider that matches m_On. A silent toggle snaps the rotation and
 * refreshes at once, and PostLoad uses it to restore the saved state.
 */
using UnityEngine;

public class Doors :Simple2StateObjectWithActionDown
{
    [SerializeField]
    protected PhysicsBody       m_ColliderClosed;
    [SerializeField]
    protected PhysicsBody       m_ColliderOpened;
    [SerializeField]
    protected float             m_TargetAngle;
    [SerializeField]
    protected float             m_InitAngle;
    [SerializeField]
    protected SoundType         m_OpenSound;
    [SerializeField]
    protected SoundType         m_CloseSound;
    [SerializeField]
    protected HideCandidates    m_HiddenObjects;
    [SerializeField]
	protected bool 				m_RightDoor;
	[SerializeField]
	protected DoubleDoors		m_DoubleDoors;

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        if (!silent)
        {
            m_HiddenObjects?.SetState(HideState.NoPhysics);
			// Both colliders stay off during the swing so nothing hits a half-rotated door; the
			// tween callback re-enables one of them.
			m_ColliderOpened.EnableBy(false, GetHashCode().ToString());
			m_ColliderClosed.EnableBy(false, GetHashCode().ToString());
            var a = new Vector3(0, on ? m_InitAngle : m_TargetAngle, 0);
            var b = new Vector3(0, on ? m_TargetAngle : m_InitAngle, 0);
            // Opening tweens from init to target angle and closing does the reverse, so each swing
            // starts from the pose it is leaving.
            TweenLocalRotation.Begin(gameObject, 0.5f, a, b, () => RefreshColliders());
            SoundManager.Instance.CreateAudio(on ? m_OpenSound : m_CloseSound, 0, false, transform, true);
        }
        else
        {
            m_HiddenObjects?.SetState(on ? HideState.Normal : HideState.NoVisual);
            gameObject.transform.localEulerAngles = new Vector3(0, on ? m_TargetAngle : m_InitAngle, 0);
            RefreshColliders();
        }

        // Only opening is reported to the pair at once; closing is reported from RefreshColliders,
        // after the tween or right away when silent.
        if (m_On) m_DoubleDoors?.SetOpenedDoors(m_RightDoor, m_On);
    }
		
	protected virtual void RefreshColliders()
	{
        m_HiddenObjects?.SetState(m_On ? HideState.Normal : HideState.NoVisual);
        // The hash-code string is this door's key for EnableBy, so the same key both disables and
        // re-enables a collider.
        m_ColliderOpened.EnableBy(m_On, GetHashCode().ToString());
		m_ColliderClosed.EnableBy(!m_On, GetHashCode().ToString());

		m_DoubleDoors?.SetOpenedDoors(m_RightDoor, m_On);
    }
    
    public override void PostLoad()
    {
        base.PostLoad();
        SetOn(m_On, true);
    }

    /// <summary>
    /// Only stores the flag, and the cast throws for any other data type; nothing visual changes
    /// until SetOn runs, as it does in PostLoad.
    /// </summary>
    public override void ApplyState(StateMicroSaveData data)
    {
        BoolMicroSaveData BoolData = (BoolMicroSaveData)data;
        m_On = BoolData.ValueB;
    }
}
