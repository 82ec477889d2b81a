using UnityEngine;

/// <summary>
/// After the base snap, plays a heating sound on any snapper whose parent object is tagged Metal.
/// </summary>
public class KalveSH : Kaitlente {
	public override void Snap(Snapper snapper) {
		base.Snap(snapper);
		if (snapper.GetParentObject().CompareTag("Metal")) {
			SoundManager.Instance.CreateAudio(CastleSounds.Floor3.KalveMetalHeating, 0, false, snapper.transform, true, new Volume(0.3f));
		}
	}
}
