using UnityEngine;

/// <summary>
/// Achievement entity.
/// </summary>
public class AchievementEntity : TrackingManagerEntityBase {
	protected SoundType m_St;
	protected ParticleType m_Pt;
	protected GameObject m_ParticlesGameObject;

	/// <summary>
	/// Pop-up Achievement.
	/// </summary>
	/// <param name="root">Root position.</param>
	/// <param name="parent">Parent transform of the visual effect audio source.</param>
	/// <param name="st">Sound type.</param>
	/// <param name="pt">Particle type.</param>
	/// <param name="delay">Delay.</param>
	public AchievementEntity(Transform root, Transform parent, SoundType st, ParticleType pt, float delay) {
		m_St = st;
		m_Pt = pt;
		Construct(root, parent, delay, 10f);
	}

	/// <summary>
	/// Create visual effect at the m_Position.
	/// </summary>
	protected override void CreateObject() {
		m_ParticlesGameObject = ParticleManager.CreateEffect(m_Pt, m_Position, null, 2f);
		m_ParticlesGameObject.transform.parent = m_Parent;
		SoundManager.Instance.CreateAudio(m_St, 0f, false, m_Parent, false, null);
	}

	/// <summary>
	/// Set position of the GameObject responsible for visual effect.
	/// </summary>
	/// <param name="position">Position of this entity.</param>
	protected override void SetPosition(Vector3 position) {
		if (m_ParticlesGameObject != null) {
			m_ParticlesGameObject.transform.position = m_Position;
		}
	}
}
