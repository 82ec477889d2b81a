/*
 * Placement after mounting or snapping. It switches to the warp head only when the tree sits under
 * a MagicTreePlaceMarker, and switches back on destruct. While MagicTreeWarp locks it, it holds a
 * session lock on the parent and skips animation refreshes.
 */
using UnityEngine;

public class MagicTreeIdleAfterMountOrSnapPlacementModel : CharacterIdleAfterMountOrSnapPlacementModel {
	protected bool m_Locked;

	public override void Construct() {
		if (GetTransform().GetComponentInParent<MagicTreePlaceMarker>() != null) {
			((MagicTreeBehaviourModel)m_Parent).SetWarp(true);
		}
		base.Construct();
	}

	public override void Destruct() {
		((MagicTreeBehaviourModel)m_Parent).SetWarp(false);
		base.Destruct();
	}

	public void Lock(bool l) {
		m_Locked = l;
		if (l) {
			// The session key is this instance's hash code, so lock and unlock match up on the
			// same instance.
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
