/*
 * Plays one clip from m_Sounds, chosen at random, each time the object is pressed.
 */
using UnityEngine;

public class SoundOnClick : InteractableObject 
{    
	public AudioClip[] m_Sounds;
    AudioSource m_Audio;

    // Use this for initialization
    public override void Start () 
	{
		base.Start ();

        m_Audio = GetComponent<AudioSource>();
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        // The integer overload excludes its upper bound, so three clips give index 0, 1 or 2.
        int soundNum = Random.Range (0, m_Sounds.Length);
		m_Audio.clip = m_Sounds[soundNum];
		m_Audio.Play ();
    }
}
