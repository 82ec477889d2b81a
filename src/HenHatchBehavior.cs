/*
 * Leaving the hatch state frees the HatchingHen's egg reference, rolls the egg down, then clears
 * "EggOverHen", in that order.
 */
using UnityEngine;

public class HenHatchBehavior : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        animator.GetComponent<HatchingHen>().FreeCurrentEggReference();
	    animator.GetComponent<HatchingHen>().RollDownEgg();
        animator.SetBool("EggOverHen", false);
	}
}
