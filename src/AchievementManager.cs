using UnityEngine;

/// <summary>
/// Manager.
/// </summary>
public class AchievementManager : TrackingManagerBase
{
	public static AchievementManager Instance;

    /// <summary>
    /// Audio effect.
    /// </summary>
    [SerializeField] public SoundType[] m_AudioEffect;
    /// <summary>
    /// Visual effect.
    /// </summary>
    [SerializeField] public ParticleType[] m_VisualEffect;

	protected void Awake()
	{
        this.InstanceStart(ref Instance);
	}

	void OnDestroy()
	{
        this.InstanceStop(ref Instance);
    }

	/// <summary>
	/// Starts the achievement. It shows visual effect response to audio effect.
	/// </summary>
	/// <param name="t">Root position.</param>
	/// <param name="type">Type.</param>
	/// <param name="delay">Delay.</param>
	public void StartAchievement(Transform t, AchievementType type, float delay)
	{
        AchievementEntity a = new AchievementEntity(t, transform, m_AudioEffect[(int)type], m_VisualEffect[(int)type], delay);
		StartEntity(a);
	}
}
