/*
 * Two-state door of the shape changer: each state change plays the matching animation and swaps
 * which of its two circle colliders is enabled, so each state has its own collision shape.
 */
using UnityEngine;

public class DiamondShapeChangerDoor : Simple2StatesObject 
{
    [SerializeField]
	protected OptiTwoStateAnimationController m_Animation;
    [SerializeField]
    protected PhysicsSingleCircle m_ColliderOpen;
    [SerializeField]
    protected PhysicsSingleCircle m_ColliderClose;

    public void ToggleOn()
    {
        SetOn(!m_On, false);
    }

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);
        m_Animation.Play(on, silent);
        m_ColliderOpen.EnableBy(!on, GetHashCode().ToString());
        m_ColliderClose.EnableBy(on, GetHashCode().ToString());
    }
}
