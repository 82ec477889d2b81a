/*
 * Changes an AudioSource's volume from one value to another as the tween factor runs from 0 to 1.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Audio Volume")]
public class TweenAudioVolume : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	AudioSource mSource;

	public AudioSource audioSource { get { if (mSource == null) mSource = GetComponent<AudioSource>(); return mSource; } }

	public float value
	{
		get { return audioSource != null ? audioSource.volume : 0f; }
		set { if (audioSource != null) audioSource.volume = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}
