/*
 * A two-state harpsichord. Opening or closing plays the lid animation, scales the music particles
 * and sets the loop volume. Unless the change is silent, it also plays a one-shot open or close
 * sound. PlayMusic is called by the chair holder. It pauses or resumes the loop at the volume that
 * matches the lid: 1 when open, 0.25 when closed.
 */
using UnityEngine;

public class Harpsichord : Simple2StateObjectWithActionDown {
	[SerializeField]
	protected Animator m_Animator;
	[SerializeField]
	protected ParticleSystem m_MusicParticles;

	protected AudioElement m_Audio;

	protected override void Init() {
		base.Init();
		m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.Floor3.Klavesinas1, transform, true, new Volume(0.25f));
	}

	protected override void SetOn(bool on, bool silent) {
		base.SetOn(on, silent);
		m_Animator.SetBool("Opened", on);
		// Speed 1000 makes a silent change reach its end pose almost at once.
		m_Animator.speed = silent ? 1000 : 1;
		// When closed, particle lifetime, speed and size are halved, for example lifetime 0.8
		// instead of 1.6.
		ScaleParticleSystem(on ? 1 : 0.5f);
		if (!silent) {
			m_Audio.SetParameter(new Volume(on ? 1 : 0.25f));
			SoundManager.Instance.CreateAudio(on ? CastleSounds.Floor3.PianoOpen : CastleSounds.Floor3.PianoClose, 0, false, transform);
		}
	}

	public void PlayMusic(bool e) {
		m_Audio.Pause(!e);
		m_Audio.SetParameter(new Volume(m_On ? 1 : 0.25f));
	}

	protected void ScaleParticleSystem(float factor) {
		var main = m_MusicParticles.main;
		main.startLifetime = 1.6f * factor;
		main.startSpeed = 0.44f * factor;
		main.startSize = 0.3f * factor;
	}
}
