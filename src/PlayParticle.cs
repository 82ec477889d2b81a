/*
 * Spawns a particle effect of the configured type at m_Position's world position through
 * ParticleManager.
 */
using UnityEngine;

public class PlayParticle : MonoBehaviour 
{
	public Transform m_Position;
	public ParticleType m_Type;

	public void PlayParticleEffect () 
	{
		ParticleManager.CreateEffect(m_Type, m_Position.position, Vector3.one, null, 2f);
	}	
}
