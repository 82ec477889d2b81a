/*
 * Drives the level-select screen through a static Instance. Enable shows the panel, rebuilds the
 * level buttons from this object's LevelSelectionEntity components and starts or unpauses the
 * ocean loop. A level click plays a sound, locks the buttons and, after the fade, switches to a
 * GamePlayState for m_World with that entity's floor and side. A coroutine plays each button's
 * animation in turn, and RefreshLocks shows the Locked or Unlocked child for each button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : GUIComponent
{
	public static LevelSelection Instance;

	[SerializeField]
	protected GameObject m_LevelSelect;

	[SerializeField]
	protected Button m_BackButton;

	[SerializeField]
	protected string m_World;

	[SerializeField]
	protected int m_ShipFloor;

	[SerializeField]
	protected float m_ShipX;

	[SerializeField]
	protected AudioClip m_OceanAudio;

	protected LevelSelectionEntity[] m_Buttons;

	protected AudioElement m_Ocean;

	protected void Awake()
	{
		InstanceStart<LevelSelection>(ref Instance);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		InstanceStop<LevelSelection>(ref Instance);
	}

	public void RefreshLocks()
	{
		if (m_Buttons == null)
		{
			return;
		}
		for (int num = 0; num < m_Buttons.Length; num++)
		{
			if (m_Buttons[num].Animation != null)
			{
				// An entity with no unlock keys counts as unlocked; otherwise any single unlocked
				// key is enough. For example, keys {"A","B"} with only "B" unlocked give true.
				bool flag = m_Buttons[num].m_UnlockKeys.Length == 0;
				string[] unlockKeys = m_Buttons[num].m_UnlockKeys;
				foreach (string key in unlockKeys)
				{
					flag = (flag || GlobalLocksManager.Instance.IsTypeUnlocked(key));
				}
				if (GlobalLocksManager.Instance.IsTypeUnlocked("UNLOCK_ADS_KEY"))
				{
					flag = true;
				}
				// This expects children at "Locks/Locked" and "Locks/Unlocked" under the animation
				// object.
				m_Buttons[num].Animation.transform.Find("Locks/Locked").gameObject.SetActive(!flag);
				m_Buttons[num].Animation.transform.Find("Locks/Unlocked").gameObject.SetActive(flag);
			}
		}
	}

	protected void RebuildButtons()
	{
		// Stops the previous animation coroutine so repeated Enable calls do not run several
		// cycles at once.
		StopAllCoroutines();
		m_Buttons = GetComponents<LevelSelectionEntity>();
		for (int i = 0; i < m_Buttons.Length; i++)
		{
			// Copies the index so each delegate captures its own value instead of the shared loop
			// variable.
			int temp = i;
			m_Buttons[i].Button.m_clickDelegate = delegate
			{
				OnLevel(m_Buttons[temp].Floor, m_Buttons[temp].Side);
			};
			SetUpButton(m_Buttons[i].Button);
		}
		Physics2D.Simulate(0.1f);
		// Removing the listener before adding it keeps repeated rebuilds from registering OnBack
		// twice.
		m_BackButton.onClick.RemoveListener(OnBack);
		m_BackButton.onClick.AddListener(OnBack);
		SetUpButton(m_BackButton);
		StartCoroutine(AnimationRoutines());
		EnableButtonsActivity(value: true);
		RefreshLocks();
	}

	public void Enable()
	{
		m_LevelSelect.SetActive(true);
		RebuildButtons();
		Offset(base.transform.parent, m_LevelSelect.transform);
		if (m_Ocean == null)
		{
			m_Ocean = SoundManager.Instance.CreateAudioLoop(m_OceanAudio, base.transform, false, new PauseStopTime(0.75f));
			return;
		}
		m_Ocean.Pause(false);
	}

	public void Disable()
	{
		m_LevelSelect.SetActive(false);
		m_Ocean?.Pause(true);
	}

	private IEnumerator AnimationRoutines()
	{
		// The coroutine waits 1.5 s per entry, even one without an animation, so four buttons make
		// a 6-second cycle that repeats while m_Buttons is set.
		while (m_Buttons != null)
		{
			for (int i = 0; i < m_Buttons.Length; i++)
			{
				if (m_Buttons[i].Animation != null)
				{
					m_Buttons[i].Animation.Play();
				}
				yield return new WaitForSeconds(1.5f);
			}
		}
	}

	private void OnLevel(int index, float side)
	{
		SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f);
		EnableButtonsActivity(value: false);
		Fader.Instance.FadeIn(delegate
		{
			StateManager.Instance.SetState(new GamePlayState(m_World, index, side, false));
		});
		m_Ocean?.Pause(true);
	}

	private void OnBack()
	{
		Fader.Instance.FadeIn(delegate
		{
			((LevelSelectionState)StateManager.Instance.GetState()).OnBack();
			Fader.Instance.FadeOut();
			Disable();
			EnableButtonsActivity(value: false);
		}, false);
	}

	public int GetShipFloor()
	{
		return m_ShipFloor;
	}

	public float GetShipX()
	{
		return m_ShipX;
	}

	protected override void EnableButtonsActivity(bool value)
	{
		m_BackButton.interactable = value;
		for (int num = 0; num < m_Buttons.Length; num++)
		{
			m_Buttons[num].Button.m_Interactable = value;
		}
	}
}
