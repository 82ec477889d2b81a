/*
 * A fireplace holder based on SnapperHolderDestroy that keeps a quiet burning loop. It bursts
 * flames with a snap sound on each snap effect and whenever another object, such as Dumples, calls
 * BurstFlames.
 */
using UnityEngine;

public class Kalve : SnapperHolderDestroy {
	[SerializeField]
	protected ParticleSystem m_FlamesBurst;
	[SerializeField]
	protected ParticleSystem m_FlamesTopBurst;
	[SerializeField]
	protected ParticleSystem m_Sparks;

	protected AudioElement m_Audio;

	protected override void Init() {
		base.Init();
		m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.FireplaceBurn, transform, true, new Volume(0.3f));
	}

	public override void PlayEffects(Snapper snapper) {
		base.PlayEffects(snapper);
		BurstFlames();
	}

	public void BurstFlames() {
		SoundManager.Instance.CreateAudio(CastleSounds.FireSnapAdditive, 0, false, transform);
		m_FlamesBurst.Play();
		m_FlamesTopBurst.Play();
		// Sparks are optional and skipped when unassigned, but both flame systems are used without
		// a check.
		if (m_Sparks != null) {
			m_Sparks.Play();
		}
	}
}
