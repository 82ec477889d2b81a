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
	
	public override void ActionClick (Vector3 mousePosition) 
	{
		base.ActionClick(mousePosition);
		m_Source.Play ();
	}
}
