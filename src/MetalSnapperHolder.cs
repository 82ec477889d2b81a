using UnityEngine;

public class MetalSnapperHolder : SnapperHolder {
	public override bool CanSnap(Snapper snapper) {
		// Checks the holder of this object's own Snapper, not the snapper that is arriving.
		SnapperHolder sh = GetComponent<Snapper>().GetSnapperHolder();
		// Metal held by any other kind of holder refuses new snaps. Metal that is free, or held by
		// another MetalSnapperHolder, defers to the base check.
		if (sh != null && !(sh is MetalSnapperHolder)) {
			return false;
		}
		return base.CanSnap(snapper);
	}
}
