/*
 * On a click, plays the hint animation only when none of the listed holders holds anything; an
 * empty list always plays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorHintMiegamojo : InteractableObject
{
	[SerializeField]
	protected Animation m_Animator;
	[SerializeField]
	protected List<SnapperHolder> m_SnaperHolders;

	public override void ActionDown(Vector3 mousePosition, int index = 0)
	{
		base.ActionDown(mousePosition, index);
		bool value = true;
		foreach (var item in m_SnaperHolders)
		{
			if (item.GetAnySnappedSnapper() != null)
			{
				value = false;
			}
		}
		if (value)
		{
			m_Animator.Play();
		}
    }
}
