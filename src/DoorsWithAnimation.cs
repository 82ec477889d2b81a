/*
 * Door that opens and closes with the same collider logic as the hinged door, but its motion comes
 * from an OptiTwoStateAnimationController. Init registers RefreshColliders as the animation-end
 * callback. After a non-silent toggle both colliders therefore stay off until the animation
 * finishes. A silent toggle refreshes them at once.
 */
using UnityEngine;

public class DoorsWithAnimation : Simple2StateObjectWithActionDown
{
    [SerializeField]
    protected PhysicsBody       m_ColliderClosed;
    [SerializeField]
    protected PhysicsBody       m_ColliderOpened;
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
    [SerializeField]
    protected OptiTwoStateAnimationController   m_Animation;

    protected override void Init()
    {
        base.Init();

        // Nothing else re-enables the colliders after a non-silent toggle, so without this
        // registration the door would be left with no collider.
        m_Animation.SetAnimationEndMethod(RefreshColliders);
    }

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        // The animation is started for both silent and non-silent changes; only collider and sound
        // handling differs below.
        m_Animation.Play(on, silent);

        if (!silent)
        {
            m_HiddenObjects?.SetState(HideState.NoPhysics);
			m_ColliderOpened.EnableBy(false, GetHashCode().ToString());
			m_ColliderClosed.EnableBy(false, GetHashCode().ToString());

            SoundManager.Instance.CreateAudio(on ? m_OpenSound : m_CloseSound, 0, false, transform, true);
        }
        else
        {
            m_HiddenObjects?.SetState(on ? HideState.Normal : HideState.NoVisual);
            RefreshColliders();
        }

        // Only opening is reported to the pair here; closing is reported when RefreshColliders
        // runs.
        if (m_On) m_DoubleDoors?.SetOpenedDoors(m_RightDoor, m_On);
    }

    /// <summary>
    /// Overload that matches the bool-taking end callback; the argument is ignored and m_On decides
    /// which collider is enabled.
    /// </summary>
    protected void RefreshColliders(bool on)
    {
        RefreshColliders();
    }

    protected virtual void RefreshColliders()
	{
        m_HiddenObjects?.SetState(m_On ? HideState.Normal : HideState.NoVisual);
        m_ColliderOpened.EnableBy(m_On, GetHashCode().ToString());
		m_ColliderClosed.EnableBy(!m_On, GetHashCode().ToString());

		m_DoubleDoors?.SetOpenedDoors(m_RightDoor, m_On);
    }

    public override void PostLoad()
    {
        base.PostLoad();
        SetOn(m_On, true);
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        BoolMicroSaveData BoolData = (BoolMicroSaveData)data;
        m_On = BoolData.ValueB;
    }
}
