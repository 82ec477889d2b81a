/*
 * Tells the linked ClockClick about each snap step. BeforeSnap runs before the base snap,
 * AfterSnap runs after the snap effects, and PostRelease runs after release.
 */
using UnityEngine;

public class FejaSH : SnapperHolder {
	[SerializeField]
	protected ClockClick m_Clock;

	public override void Snap(Snapper snapper) {
		m_Clock.BeforeSnap();
		base.Snap(snapper);
	}

	public override void Release(Snapper snapper) {
		base.Release(snapper);
		m_Clock.PostRelease();
	}

	public override void PlayEffects(Snapper snapper) {
		base.PlayEffects(snapper);
		m_Clock.AfterSnap();
	}
}
