/*
 * Leaving this state clears the "Clicked" trigger, so a click left pending does not fire again.
 */
using UnityEngine;

public class HenClickedBehavior : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.ResetTrigger("Clicked");
	}
}
