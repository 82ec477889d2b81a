/*
 * Drives the intro screen through a static Instance. Enable shows the panel, plays an animator
 * state chosen by how the screen is entered, and creates or unpauses the intro audio loop. Disable
 * pauses the audio and hides the panel either at once or after a one-second countdown that Update
 * runs. The Play button plays the end animation, locks the buttons and switches to an IslandState
 * whose back target is an IntroState entered with the back animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Intro : GUIComponent
{
	public static Intro Instance;

	[SerializeField]
	protected Animator m_Animator;

	[SerializeField]
	protected GameObject m_Intro;

	[SerializeField]
	protected Button m_PlayButton;

	[SerializeField]
	protected AudioClip m_IntroAudio;

	protected AudioElement m_Audio;

	/// <summary>
	/// -1 means no delayed hide is pending; a positive value is the seconds left.
	/// </summary>
	protected float m_TimeToDisable = -1f;

	protected void Awake()
	{
		InstanceStart<Intro>(ref Instance);
		m_PlayButton.onClick.AddListener(OnPlay);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		InstanceStop<Intro>(ref Instance);
	}

	public override void Start()
	{
		GuiManager.Instance.Set("GrownUpsIcon", "GrownUpsIcon", "GrownUpsIcon");
	}

	public void Enable(GameStateAnimationValue startValue)
	{
		// Cancels any delayed hide from an earlier Disable so it cannot hide the panel just
		// enabled.
		m_TimeToDisable = -1f;
		m_Intro.SetActive(true);
		EnableButtonsActivity(true);
		switch (startValue)
		{
		case GameStateAnimationValue.StartInAnimation:
			m_Animator.Play("FirstScreen2");
			Fader.Instance.FadeOut();
			break;
		case GameStateAnimationValue.BackInAnimation:
			m_Animator.Play("FromIslandsToIntro");
			break;
		}
		Offset(base.transform.parent, m_Intro.transform);
		// The loop is created on the first Enable only; later calls unpause the same AudioElement
		// instead of stacking loops.
		if (m_Audio == null)
		{
			m_Audio = SoundManager.Instance.CreateAudioLoop(m_IntroAudio, base.transform, false, new PauseStopTime(1.5f));
			return;
		}
		m_Audio.Pause(false);
	}

	public void Disable(bool instant)
	{
		if (instant)
		{
			m_TimeToDisable = -1f;
			m_Intro.SetActive(false);
		}
		else
		{
			m_TimeToDisable = 1f;
		}
		m_Audio?.Pause(true);
	}

	protected void Update()
	{
		if (m_TimeToDisable > 0f)
		{
			m_TimeToDisable -= Time.deltaTime;
			if (m_TimeToDisable <= 0f)
			{
				m_Intro.SetActive(false);
			}
		}
	}

	protected void OnPlay()
	{
		m_Animator.Play("IntroEnd");
		EnableButtonsActivity(value: false);
		StateManager.Instance.SetState(new IslandState(new IntroState(GameStateAnimationValue.BackInAnimation), GameStateAnimationValue.StartInAnimation, false));
	}

	protected override void EnableButtonsActivity(bool value)
	{
		try
		{
			// A failure in any of these calls is logged rather than thrown, and the calls after it
			// in the block are skipped.
			m_PlayButton.interactable = value;
			GrownUpsIcon.Instance.ShowButton(value);
			MoreAppsIcon.m_Instance.ShowButton(value);
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Source + " " + ex.Message);
		}
	}
}
