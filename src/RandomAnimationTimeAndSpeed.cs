/*
 * At start, sets the named clip to a random speed and a random normalized start time, each drawn
 * between the x and y of its serialized range; if the Animation or the name is not set, it logs a
 * message and returns.
 */
using UnityEngine;

public class RandomAnimationTimeAndSpeed : MonoBehaviour 
{
	[SerializeField]
	protected string m_AnimationName;
	[SerializeField]
	protected Animation m_Animation;
	[SerializeField]
	protected Vector2 m_RandomSpeed;
	[SerializeField]
	protected Vector2 m_RandomOffset;

	private void Start()
	{
		if (m_Animation == null || m_AnimationName == null)
		{
			Debug.Log("wtf");
			return;
		}
		m_Animation[m_AnimationName].speed = Random.Range(m_RandomSpeed.x, m_RandomSpeed.y);
		m_Animation[m_AnimationName].normalizedTime = Random.Range(m_RandomOffset.x, m_RandomOffset.y);
	}

	private void OnValidate()
	{

	}
}
