/*
 * Plays the magic tree's warp when it is pressed. StartWarp is guarded by m_Warp. It plays the
 * warp-in animation, raises both hands, locks whichever magic tree idle model is current, sets the
 * MagicWarp character animation, loads the tips scene and starts a timing coroutine. StopWarp
 * undoes each of these steps and finishes the scene. It runs when that coroutine ends, on reset
 * and on every enable.
 */
using System.Collections;
using UnityEngine;

public class MagicTreeWarp : InteractableObject {
	[SerializeField]
	protected Animation m_Animation;
	[SerializeField]
	protected MagicTips m_MagicTips;

	protected bool m_Warp;
	protected AudioElement m_Audio;

	protected override void Init() {
		base.Init();
		m_Animation.Play("WarpZero");
		m_Audio = SoundManager.Instance.CreateAudioLoop(MountainSounds.MagicTreeLoop, transform);
	}

	public override void ResetState() {
		base.ResetState();
		StopWarp();
		m_Animation.Play("WarpZero");
		m_Audio.Pause(true);
	}

	public override void ActionDown(Vector3 mousePosition, int index) {
		base.ActionDown(mousePosition, index);
		StartWarp();
	}

	public void StartWarp() {
		if (!m_Warp) {
			m_Warp = true;
			m_Animation.Play("WarpIn");
			var go = GetParentObject();
			go.Run((CharacterBehaviourDecision a) => {
				a.Get<RightHandDecisionType>().SetOn(true);
				a.Get<LeftHandDecisionType>().SetOn(true);
			});
			go.Run((BehaviourModelBase b) => {
				var m = b.GetCurModel();
				// Only the two magic tree idle models can be locked. Any other current model is
				// left as it is.
				if (m is MagicTreeIdleAfterMountOrSnapPlacementModel) {
					((MagicTreeIdleAfterMountOrSnapPlacementModel)m).Lock(true);
				}
				if (m is MagicTreeIdleStandingPlacementModel) {
					((MagicTreeIdleStandingPlacementModel)m).Lock(true);
				}
			});
			go.Run((CharacterAnimator a) => {
				a.SetMainAnimation("MagicWarp");
			});
			m_MagicTips.LoadScene();
			StartCoroutine(AnimationMethod());
		}
	}

	protected IEnumerator AnimationMethod() {
		// If StartScene returns 5, the scene starts at 1 s, the loop resumes at 2 s and the warp
		// stops at 6 s, so the scene runs for the time it returned.
		yield return new WaitForSeconds(1);
		var time = m_MagicTips.StartScene();
		SoundManager.Instance.CreateAudio(MountainSounds.MagicTreeIn, 0, false, transform);
		yield return new WaitForSeconds(1);
		m_Audio.Pause(false);
		yield return new WaitForSeconds(time - 1);
		StopWarp();
		SoundManager.Instance.CreateAudio(MountainSounds.MagicTreeOut, 0, false, transform);
		m_Audio.Pause(true);
	}

	public void StopWarp() {
		if (m_Warp) {
			m_Warp = false;
			// Cancels the timing coroutine when the warp ends before it finishes.
			StopAllCoroutines();
			m_Animation.Play("WarpOut");
			var go = GetParentObject();
			// Without a parent object, the hand, lock and animation resets are skipped, but the
			// scene is still finished.
			if (go != null) {
				go.Run((CharacterBehaviourDecision a) => {
					a.Get<RightHandDecisionType>().SetOn(false);
					a.Get<LeftHandDecisionType>().SetOn(false);
				});
				go.Run((BehaviourModelBase b) => {
					var m = b.GetCurModel();
					if (m is MagicTreeIdleAfterMountOrSnapPlacementModel) {
						((MagicTreeIdleAfterMountOrSnapPlacementModel)m).Lock(false);
					}
					if (m is MagicTreeIdleStandingPlacementModel) {
						((MagicTreeIdleStandingPlacementModel)m).Lock(false);
					}
				});
				go.Run((CharacterAnimator a) => {
					a.SetMainAnimation("Idle");
				});
			}
			m_MagicTips.FinishScene();
		}
	}

	protected void OnEnable() {
		StopWarp();
		// m_Audio stays null until Init creates it, so the sound cleanup is skipped before then.
		if (m_Audio != null) {
			m_Audio.Pause(true);
			SoundManager.Instance.DestroyEveryNotLoopedAudio(transform);
		}
	}
}
