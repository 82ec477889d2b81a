/*
 * Plays a character's emotion sounds and keeps the audio elements it started. PlaySound picks a
 * clip by ExpressionType from the character parameters, starts it at this transform and returns a
 * duration. Finished elements are pruned before each play, query and stop. ResetState stops and
 * forgets every element and stops coroutines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSound : InteractableObject
{
	protected List<AudioElement> m_AudioElement = new List<AudioElement>();

	public void StopAllSounds()
	{
		CleanFinished();
		foreach (AudioElement item in m_AudioElement)
		{
			item.Stop();
		}
	}

	public float PlaySound(ExpressionType type, bool loop)
	{
		AudioClip audioClip = null;
		try
		{
			DataCharacterBase dataCharacterBase = GetComponent<CharacterBase>().Parameters();
			// The expression's integer value indexes both arrays. The name-based array is tried
			// only when the first array gives no clip.
			int num = (int)type;
			if (dataCharacterBase.m_EmotionSound != null && num < dataCharacterBase.m_EmotionSound.Length && dataCharacterBase.m_EmotionSound[num] != null)
			{
				audioClip = dataCharacterBase.m_EmotionSound[num].GetSound();
			}
			if (audioClip == null && dataCharacterBase.m_EmotionSoundNames != null && num < dataCharacterBase.m_EmotionSoundNames.Length && dataCharacterBase.m_EmotionSoundNames[num] != null)
			{
				audioClip = dataCharacterBase.m_EmotionSoundNames[num].GetSound();
			}
		}
		catch (Exception ex)
		{
			// Any exception while reading the parameters is logged and handled as no clip.
			AnalyticsManager.LogException(ex, base.name + " getting clip");
			audioClip = null;
		}
		CleanFinished();
		if (audioClip != null)
		{
			AudioElement item = SoundManager.Instance.CreateAudio(audioClip, 0f, loop, base.transform, useSpatialPosition: true, new PauseStopTime(0.4f));
			m_AudioElement.Add(item);
			if (!loop)
			{
				return audioClip.length;
			}
			// A looping sound returns this very large duration instead of a clip length.
			return 1.7014117e+38f;
		}
		// Even with no clip, a duration of one second is returned.
		return 1f;
	}

	public bool IsPlayingSound()
	{
		CleanFinished();
		return m_AudioElement.Count > 0;
	}

	protected void CleanFinished()
	{
		// The loop runs backwards so that RemoveAt does not shift entries that have not been
		// checked yet.
		for (int num = m_AudioElement.Count - 1; num >= 0; num--)
		{
			if (m_AudioElement[num].IsFinished())
			{
				m_AudioElement.RemoveAt(num);
			}
		}
	}

	public override void ResetState()
	{
		base.ResetState();
		foreach (AudioElement item in m_AudioElement)
		{
			item.Stop();
		}
		m_AudioElement.Clear();
		StopAllCoroutines();
	}
}
