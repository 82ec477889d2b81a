/*
 * Standing idle placement for the magic tree. It turns the warp head on after the base construct
 * and off before the base destruct. Lock holds a parent session lock keyed by this instance and
 * stops animation refreshes.
 */
using UnityEngine;

public class MagicTreeIdleStandingPlacementModel : CharacterIdleStandingPlacementModel {
	protected bool m_Locked;

	public override void Construct() {
		base.Construct();
		((MagicTreeBehaviourModel)m_Parent).SetWarp(true);
	}

	public override void Destruct() {
		((MagicTreeBehaviourModel)m_Parent).SetWarp(false);
		base.Destruct();
	}

	public void Lock(bool l) {
		m_Locked = l;
		if (l) {
			m_Parent.LockBySession(GetHashCode().ToString());
		} else {
			m_Parent.UnLockBySession(GetHashCode().ToString());
		}
	}

	public override void RefreshActionAnimation() {
		if (!m_Locked) {
			base.RefreshActionAnimation();
		}
	}
}
