/*
 * Caches the required AudioSource in Start and plays it on every click, restarting a clip that is
 * already playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundObject : InteractableObject 
{
	protected AudioSource m_Source;
	// Use this for initialization
	public override void Start () 
	{
		base.Start ();
		m_Source = GetComponent<AudioSource> ();	
	}
	
	public override void ActionDown (Vector3 mousePosition, int index) 
	{
		base.ActionDown(mousePosition, index);
		m_Source.Play ();
	}
}
