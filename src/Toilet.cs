/*
 * Toilet lid that toggles when pressed, but only while nothing is snapped into m_SnapperHolder.
 * SetOn drives the Animator's Open bool, enables the top collider while open and plays a door
 * sound. Silent changes fire FastOpen or FastClose and run the animator at speed 1000.
 */
using UnityEngine;

public class Toilet : Simple2StatesObject
{
    [SerializeField]
    protected Animator						m_Animator;
    [SerializeField]
    protected PhysicsBody					m_ColliderTop;
    [SerializeField]
    protected SnapperHolderAnimation		m_SnapperHolder;

	public bool IsOpen()
	{
		return m_On;
	}

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        // An item in the holder blocks the lid from toggling.
        if(m_SnapperHolder.GetAnySnappedSnapper() == null)
			SetOn(!m_On, false);
    }

    protected override void SetOn(bool open, bool silent)
    {
        base.SetOn(open, silent);

        if (silent) m_Animator.SetTrigger(open ? "FastOpen" : "FastClose");

        m_Animator.SetBool("Open", open);

        // Speed stays at 1000 after a silent change until the next non-silent toggle sets it back
        // to 1.
        m_Animator.speed = silent ? 1000 : 1;

		m_ColliderTop.EnableBy (m_On, GetHashCode ().ToString ());


		if (!silent)
		{
			SoundManager.Instance.CreateAudio (m_On ? CastleSounds.DoorsOpen : CastleSounds.DoorsClose, 0, false, transform);
		}
    }
}
