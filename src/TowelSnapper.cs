/*
 * Snapped onto the SHTransKabliukas holder transform, the towel shows opened; on any other holder
 * it shows folded.
 */
using UnityEngine;

public class TowelSnapper : Snapper 
{
	public override void OnSnappedSilent (SnapperHolder snapperHolder)
	{
		base.OnSnappedSilent(snapperHolder);
		var hang = snapperHolder.GetSnapperHolderTransformName() == "SHTransKabliukas";
		this.Run<Towel>(t => t.SetVisualPacked(!hang));
	}
}
