/*
 * Enable shows the island panel, aligns it to the parent, ties each island button to its world by
 * index and hooks Back. An island click or Back first turns the buttons off and fades in, so the
 * state change happens under the fade. m_ShipOn, set through SetShip, decides at click time
 * whether an island leads straight to gameplay or to its level selection.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map of islands (in Map_Prefab): an island leads to its level selection, or, when the ship
/// brought the player here, straight into its world where the ship lands; Back returns to the
/// state the map was opened from.
/// </summary>
public class IslandSelection : GUIComponent
{
	public static IslandSelection Instance;

	[SerializeField]
	protected GameObject m_IslandSelect;

	[SerializeField]
	protected Button m_BackButton;

	[SerializeField]
	protected LevelSelectPollygonButton[] m_IslandButtons;

	// World of each island button.
	[SerializeField]
	protected string[] m_IslandWorlds;

	[SerializeField]
	protected GameObject m_Ship;

	protected bool m_ShipOn;

	protected void Awake()
	{
		InstanceStart<IslandSelection>(ref Instance);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		InstanceStop<IslandSelection>(ref Instance);
	}

	public void SetShip(bool ship)
	{
		m_ShipOn = ship;
		if (m_Ship != null)
		{
			m_Ship.SetActive(ship);
		}
	}

	public void Enable(GameStateAnimationValue startValue)
	{
		m_IslandSelect.SetActive(true);
		Offset(base.transform.parent, m_IslandSelect.transform);
		for (int i = 0; i < m_IslandButtons.Length; i++)
		{
			// Each delegate needs its own copy, because a for loop shares i across iterations and
			// every button would otherwise read its final value.
			int temp = i;
			m_IslandButtons[i].m_clickDelegate = delegate
			{
				// m_IslandWorlds needs an entry for each button index, or the click throws.
				OnIsland(m_IslandWorlds[temp]);
			};
			SetUpButton(m_IslandButtons[i]);
		}
		// Removing before adding keeps repeated Enable calls from stacking OnBack, so Back runs
		// once per click.
		m_BackButton.onClick.RemoveListener(OnBack);
		m_BackButton.onClick.AddListener(OnBack);
		SetUpButton(m_BackButton);
		EnableButtonsActivity(value: true);
	}

	public void Disable()
	{
		m_IslandSelect.SetActive(false);
	}

	protected void OnIsland(string world)
	{
		SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f);
		EnableButtonsActivity(value: false);
		Fader.Instance.FadeIn(delegate
		{
			Disable();
			if (m_ShipOn)
			{
				// In ship mode the level selection is set up to read the ship's floor and x, which
				// place the landing in the new gameplay state.
				LevelSelection levelSelection = GuiManager.Instance.SetLevelSelection("Island_" + world);
				StateManager.Instance.SetState(new GamePlayState(world, levelSelection.GetShipFloor(), levelSelection.GetShipX(), true));
			}
			else
			{
				StateManager.Instance.SetState(new LevelSelectionState(StateManager.Instance.GetState(), world));
				Fader.Instance.FadeOut();
			}
		});
	}

	protected void OnBack()
	{
		EnableButtonsActivity(value: false);
		Fader.Instance.FadeIn(delegate
		{
			Disable();
			// The current state is cast to IslandState, so Back only works while the map is in
			// that state.
			StateManager.Instance.SetState(((IslandState)StateManager.Instance.GetState()).GetBackState());
			Fader.Instance.FadeOut();
		});
	}

	protected override void EnableButtonsActivity(bool value)
	{
		m_BackButton.interactable = value;
		for (int i = 0; i < m_IslandButtons.Length; i++)
		{
			m_IslandButtons[i].m_Interactable = value;
		}
	}
}
