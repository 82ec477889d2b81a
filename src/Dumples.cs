/*
 * On a press, plays a click animation, a sound, a steam effect and a flame burst on the linked
 * Kalve, at most once every 1.5 seconds.
 */
using UnityEngine;

public class Dumples : InteractableObject {
	[SerializeField]
	protected Transform m_ParticlePosition;
	[SerializeField]
	protected Animator m_Animator;
	[SerializeField]
	protected Kalve m_Kalve;

	float m_LastTime;

	public override void ActionDown(Vector3 mousePosition, int index) {
		base.ActionDown(mousePosition, index);
		// m_LastTime starts at 0, so a press only works once game time is past 1.5 seconds.
		if (Time.time - m_LastTime > 1.5f) {
			PlayAnimation();
			m_LastTime = Time.time;
		}
	}

	private void PlayAnimation() {
		m_Animator.SetTrigger("Click");
		SoundManager.Instance.CreateAudio(CastleSounds.Floor3.Dumples, 0, false, transform);
		ParticleManager.CreateEffect(ParticleType.SteamForce, Vector3.zero, m_ParticlePosition, 2);
		m_Kalve.BurstFlames();
	}
}
