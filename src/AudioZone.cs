/*
 * On init, creates an audio element for m_SoundSource at this transform, with volume equal to the
 * ambience manager's level for that clip name times m_VolumeMul, and a distance of m_Distance.
 */
using UnityEngine;

public class AudioZone : InteractableObject
{
	[SerializeField] protected AudioClip m_SoundSource;
	[SerializeField] protected float m_VolumeMul = 1f;
	[SerializeField] protected float m_Distance = 12f;
	protected AudioElement m_Audio;

    protected override void Init()
	{
		base.Init();

		float f = AmbienceManager.Instance.GetVolume(m_SoundSource.name) * m_VolumeMul;

		m_Audio = SoundManager.Instance.CreateAudio(m_SoundSource, 0f, true, transform, true, new AudioParameter[]
        {
			new Volume(f),
			new AudioDistance(m_Distance)
        });
	}

}
