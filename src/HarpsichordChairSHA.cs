/*
 * A chair holder for the harpsichord. Seating someone starts the harpsichord music and the chair
 * particles, and releasing stops both. GetFreeSpotIndex allows one occupant at a time and picks a
 * spot from the sitter. Spot 1 is for a positive magic size effect, spot 2 for a GiantCharacter,
 * and spot 0 for everyone else.
 */
using UnityEngine;

public class HarpsichordChairSHA : SnapperHolderAnimation {
	[SerializeField]
	protected Harpsichord m_Harpsichord;
	[SerializeField]
	protected ParticleSystem m_Particles;

	protected override void SnapSilent(Snapper snapper) {
		base.SnapSilent(snapper);
		m_Harpsichord.PlayMusic(true);
		m_Particles.Play();
	}

	public override void Release(Snapper snapper) {
		base.Release(snapper);
		m_Harpsichord.PlayMusic(false);
		m_Particles.Stop();
	}

	public override int GetFreeSpotIndex(Snapper snapper = null) {
		// if someone is mounted, you just cannot snap
		if (GetAnySnappedSnapper() != null) {
			return -1;
		}
		if (snapper == null) {
			// With no snapper to inspect, the base class chooses the spot.
			return base.GetFreeSpotIndex(snapper);
		}
		var bdb = snapper.GetParentObject().GetComponent<BehaviourDecisionBase>();
		if (bdb != null) {
			var magic = bdb.Get<MagicSizeDecisionType>();
			// The size check runs before the giant check, so a magic-enlarged giant gets spot 1.
			if (magic != null && magic.GetSizeEffect() > 0) {
				return 1;
			}
		}
		if (snapper.GetParentObject().GetComponent<CharacterBase>() is GiantCharacter) {
			return 2;
		}
		return 0;
	}
}
