/*
 * Switches a character between selection-menu and game states while also stopping or playing a set
 * of legacy Animations. SetGui repeats the Idle reset and decision checks of
 * CharacterSelectificator, disables optimised animators, applies the shared GUI changes, and then
 * freezes the animations. SetGame plays the animations, re-enables optimised animators and applies
 * the shared game changes. ResetState only restarts the animations.
 */
using UnityEngine;

public class UniversalCharacterSelectificator : SelificatorBase
{
	[SerializeField]
	protected Animation[] m_Animations;

	protected void Animate(bool e)
	{
		foreach (var anim in m_Animations)
		{
			if (e)
			{
				anim.playAutomatically = true;
				anim.Play();
			}
			else
			{
				anim.Stop();
				anim.playAutomatically = false;
			}
		}
	}

	public override void SetGui ()
	{
		this.Run<CharacterAnimator> (delegate (CharacterAnimator a) {
			this.Run<BehaviourDecisionBase> (delegate (BehaviourDecisionBase d) {
				// A missing decision counts as off, and any active one leaves the animation
				// untouched.
				if (d.Get<BothHandsDecisionType> () != null && d. Get<BothHandsDecisionType> ().IsOn ())
					return;
				if (d.Get<WalkingStiltsDecisionType> () != null && d. Get<WalkingStiltsDecisionType> ().IsOn ())
					return;

				if (d.Get<FakirDecisionType> () != null && d.Get<FakirDecisionType> ().IsOn ())
					return;
				if (d.Get<JugglingBallsDecisionType> () != null && d. Get<JugglingBallsDecisionType> ().IsOn ())
					return;
				if (d.Get<InstrumentDecisionType> () != null && d. Get<InstrumentDecisionType> ().IsOn ())
					return;

				Transform root = a.transform.parent;
				if (root != null) {
					// A character anywhere under a DynamicObject keeps its current animation.
					ObjectBase parentObject = root.GetComponentInParent<ObjectBase> ();
					if (parentObject != null)
						if (parentObject is DynamicObject)
							return;
				}

				a.SetMainAnimation ("Idle");
			});
		});
			
		this.RunChilds<OptiCharacterAnimator> (delegate (OptiCharacterAnimator c) {
			c.EnableBySelector (false);
		});

		SetGuiUniversal ();
		// The animations are stopped only after the shared GUI changes have run.
		Animate (false);
	}

	public override void SetGame ()
	{
		Animate (true);
		this.RunChilds<OptiCharacterAnimator> (delegate (OptiCharacterAnimator c) {
			c.EnableBySelector (true);
		});

		SetGameUniversal ();
	}

	public override void ResetState ()
	{
		base.ResetState ();

		Animate (true);
	}
}
