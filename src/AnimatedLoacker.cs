/*
 * Links snapping to a lock animation and doors. A snap's effects play the lock animation, and when
 * it ends they emit particles and refresh the doors; a release refreshes the doors and plays the
 * lock back at once.
 */
using UnityEngine;

public class AnimatedLoacker : SnapperHolder
{
	[SerializeField]
	protected AnimatedDoors m_Doors;
	[SerializeField]
	protected OptiTwoStateAnimationController m_LockAnimation;
	[SerializeField]
	protected StaticHint m_Hint;
	public override void Snap(Snapper snapper)
	{
		base.Snap(snapper);
		if (m_Hint != null)
		{
			m_Hint.Forget();
		}
    }
	public override void Release (Snapper snapper)
	{
		base.Release(snapper);
		m_Doors.Refresh(false);
		m_LockAnimation.Play(false, true);
    }
	public override void PlayEffects (Snapper snapper)
	{
		PlayDefaultSound(snapper.transform);
		m_LockAnimation.Play(true, false);
		m_LockAnimation.SetAnimationEndMethod(OnAnimationFinished);
	}
	protected void OnAnimationFinished(bool on)
	{
		PlayDefaultParticles(transform);
		m_Doors.Refresh(false);
	}
	public override void PostLoad ()
	{
		base.PostLoad();
		// After loading, the value returned by Refresh(true) chooses which lock pose is restored,
		// applied without playback.
		m_LockAnimation.Play(m_Doors.Refresh(true), true);
	}
}
