/*
 * Takes ammo only while the cannon is idle and ready to fire; a snap starts the shot and disables
 * the ammo's physics bodies under this holder's key.
 */
using UnityEngine;

public class CannonSnapperHolder : SnapperHolder
{
	[SerializeField]
	protected CannonAnimator m_Animator;
	public override bool CanSnap (Snapper snapper)
	{
		return !m_Animator.IsBusy() && m_Animator.IsReadyToFire() && (base.CanSnap(snapper));
	}
	public override void Snap (Snapper snapper)
	{
		base.Snap(snapper);
		m_Animator.Anim_Start();
		snapper.GetParentObject().RunChilds<PhysicsBody>(b => b.EnableBy(false, GetHashCode().ToString()));
	}
}
