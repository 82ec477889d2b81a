/*
 * Asks the SoundManager singleton to create audio named by the string argument, attached to
 * m_Position.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour 
{
	public Transform m_Position;
	public SoundType m_Type;

	public void PlaySoundEffect (string soundType) 
	{
		SoundManager.Instance.CreateAudio (soundType, 0f, false, m_Position);
	}	
}
