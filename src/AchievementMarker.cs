/*
 * Asks the achievement manager to start an achievement anchored at m_Root, or at this object's own
 * transform when m_Root is unset.
 */
using UnityEngine;

public class AchievementMarker : AdvancedMonoBehaviour
{
	[SerializeField] protected Transform m_Root;

	public void StartAchievement(AchievementType type, float delay)
	{
		
		Transform t = transform;
		if(m_Root != null)
		{
			t = m_Root;
		}

		AchievementManager.Instance.StartAchievement(t, type, delay);
	}
}
