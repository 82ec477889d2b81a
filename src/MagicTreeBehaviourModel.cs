/*
 * The magic tree's character behaviour model. It registers the tree's standing idle and
 * after-mount-or-snap placement models. SetWarp switches the two head physics bodies in opposite
 * directions under the "warp" key. Init and PreLoad both reset it to the normal head.
 */
using UnityEngine;

public class MagicTreeBehaviourModel : CharacterBehaviourModel {
	[SerializeField]
	protected PhysicsBody m_HeadNormalBody;
	[SerializeField]
	protected PhysicsBody m_HeadWarpBody;

	public MagicTreeBehaviourModel() : base() {
		Add("IdleGround", typeof(MagicTreeIdleStandingPlacementModel));
		Add("IdleAfterMountOrSnap", typeof(MagicTreeIdleAfterMountOrSnapPlacementModel));
	}

	protected override void Init() {
		base.Init();
		SetWarp(false);
	}

	public override void PreLoad() {
		base.PreLoad();
		SetWarp(false);
	}

	public void SetWarp(bool w) {
		m_HeadNormalBody.EnableBy(!w, "warp");
		m_HeadWarpBody.EnableBy(w, "warp");
	}
}
