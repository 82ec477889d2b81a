/*
 * Snapper holder that clears the Play bool on the snapped item's parent Animator on a silent snap
 * and sets it again on release.
 */
using UnityEngine;

public class ScrollingSH_WithAnim : SnapperHolder
{
	protected override void SnapSilent (Snapper snapper)
	{
		base.SnapSilent (snapper);
		snapper.GetParentObject ().GetComponent<Animator> ().SetBool ("Play", false);
	}

	public override void Release (Snapper snapper)
	{
		base.Release (snapper);
		snapper.GetParentObject ().GetComponent<Animator> ().SetBool ("Play", true);
	}
	

	
	
}
