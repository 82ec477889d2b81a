/*
 * Crossfades over 0.4 seconds to the ear animation at the index equal to the DragonEarsType value,
 * and can switch the ear Animation component on or off.
 */
using UnityEngine;

public class DragonEars : AdvancedMonoBehaviour
{
	[SerializeField]
	protected Animation m_Animation;

	[SerializeField]
	protected string[] m_Animations;

	public void Play(DragonEarsType t)
	{
		m_Animation.CrossFade(m_Animations[(int)t], 0.4f);
	}

	public void Enable(bool e)
	{
		m_Animation.enabled = e;
	}
}
