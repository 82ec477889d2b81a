/*
 * A click starts the catapult animation unless a launch is already running.
 */
using UnityEngine;

public class Catapult : InteractableObject
{
	[SerializeField]
	protected CatapultAnimator m_Animator;
	
	public override void ActionDown (Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		if(!m_Animator.IsBusy())
		{
			m_Animator.Anim_Start();
		}
	}
}
