/*
 * Mirror with curtains. Pressing it while closed loads the MagicTips scene and toggles it open
 * through base.ActionDown. Opening plays the open clip; closing plays the closed clip and finishes
 * the scene. Silent changes skip sounds and play the clip at speed 1000, so it jumps almost
 * straight to its end pose.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class MagicMirror : Simple2StateObjectWithActionDown
{
    [SerializeField]
    protected MagicTips m_MagicTips;
    [SerializeField]
    protected Animation m_Animator;


    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // Presses while open are ignored, so the scene cannot be reloaded during a show.
        if (!m_On) {
            m_MagicTips.LoadScene ();
            base.ActionDown (mousePosition, index);
        }
    }

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);
        if (on)
        {
			if (!silent) {
				SoundManager.Instance.CreateAudio (CastleSounds.CurtainsOpen, 0f, false, transform);
			}
            m_Animator.Play("Veidrodis_Open");
            m_Animator["Veidrodis_Open"].speed = silent ? 1000 : 1;
        }
        else
        {
			if (!silent) {
				SoundManager.Instance.CreateAudio (CastleSounds.CurtainsClose, 0f, false, transform);
			}
            m_Animator.Play("Veidrodis_Closed");
            m_Animator["Veidrodis_Closed"].speed = silent ? 1000 : 1;
            m_MagicTips.FinishScene();
        }
    }

    /// <summary>
    /// Starts the scene and closes the mirror non-silently once the returned length, in seconds,
    /// has passed.
    /// </summary>
    protected void Open()
    {
        float length = m_MagicTips.StartScene();

        StartCoroutine(CloseMethod(length));
    }

    protected void OnDisable()
    {
		// Disabling forces a silent close, which also finishes the scene, then drops one-shot
		// sounds on this transform; the instance check covers SoundManager already being gone.
		SetOn (false, true);
		if (SoundManager.Instance != null) {
			SoundManager.Instance.DestroyEveryNotLoopedAudio (transform);
		}
    }
    protected IEnumerator CloseMethod(float length)
    {
        yield return new WaitForSeconds(length);
        SetOn(false, false);
    }

    public void PlayEmotion()
    {
    }

    public void PlayMagicSound()
    {
		SoundManager.Instance.CreateAudio (CastleSounds.MagicGrow, 0f, false, transform);
    }

    public override void PostLoad ()
    {
		// Always restores the closed state, whatever was saved; base PostLoad is not called.
		SetOn (false, true);
    }


}
