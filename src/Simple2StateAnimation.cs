/*
 * Plays the matching on or off animation whenever the state is set and calls OnFinish when it
 * ends. Without a controller, only the state changes.
 */
using UnityEngine;

public class Simple2StateAnimation : Simple2StatesObject
{
	[SerializeField]
	protected OptiTwoStateAnimationController m_Animation;

	protected override void SetOn(bool on, bool silent)
	{
		base.SetOn(on, silent);

		m_Animation?.Play(on, silent);
		m_Animation?.SetAnimationEndMethod(OnFinish);
	}

    protected virtual void OnFinish(bool on)
    {

    }
}
