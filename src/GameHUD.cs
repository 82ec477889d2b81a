/*
 * Drives the in-game overlay through a single static instance: floor up/down buttons, a
 * back-to-map button, a full-screen fader and the theme music. Awake stores the instance so the
 * static Call* wrappers work, and Start then resolves every child by path under m_GUI and wires
 * the click handlers. Each frame, Update shows or hides the floor buttons from CameraControll and
 * turns Escape into the map action while m_IsInGame is set. PressMap chains the two fades so that
 * the state switch to the island happens while the screen is fully covered.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using SmartLocalization;

public class GameHUD : GUIComponent {

    /// <summary>
    /// Set by Awake; every static Call* method dereferences it, so calling them before any GameHUD
    /// has awakened throws.
    /// </summary>
    public static GameHUD m_Instance = null;
    /// <summary>
    /// Read by Update to gate the Escape key; PressMap clears it, so a second Escape press does not
    /// start another map transition.
    /// </summary>
    public static bool m_IsInGame;

    [SerializeField]
    protected GameObject m_GUI;

    private GameObject m_UpButton;
    private GameObject m_DownButton;
    private Button m_HomeButton;
    private Button m_MapButton;

    private Image m_Fader;

    void Awake() {
        m_Instance = this;
    }

    public static void CallReactivateButtons() {
        m_Instance.ReactivateButtons();
    }

    public static void CallFadeToBlack(UITweener.OnFinished action = null) {
        m_Instance.FadeToBlack(action);
    }

    public static void CallFadeToAlpha(UITweener.OnFinished action = null) {
        m_Instance.FadeToAlpha(action);
    }

    public static void CallPressMap(bool fromShip = false) {
        m_Instance.PressMap(fromShip);
    }

    public static GameObject CallGetGUI() {
        return m_Instance.m_GUI;
    }

    /// <summary>
    /// Child paths such as "Up/Up" are looked up by exact name, so renaming a child in the
    /// hierarchy makes Find return null here. Start ends by fading out of black, which makes the
    /// HUD reveal the scene when it starts.
    /// </summary>
    void Start () {
        m_UpButton = m_GUI.transform.Find("Up").gameObject;
        m_DownButton = m_GUI.transform.Find("Down").gameObject;
        m_HomeButton = m_GUI.transform.Find("Home").GetComponent<Button>();
        m_MapButton = m_GUI.transform.Find("MapButton").GetComponent<Button>();
        m_Fader = m_GUI.transform.Find("Fader").GetComponent<Image>();

        m_GUI.transform.Find("Down/Down").GetComponent<Button>().onClick.AddListener(LowerFloor);
        m_GUI.transform.Find("Up/Up").GetComponent<Button>().onClick.AddListener(UpperFloor);

        m_MapButton.onClick.AddListener(() => {
            PressMap(false);
        });

        SetUpButton(m_GUI.transform.Find("Home"));
        SetUpButton(m_GUI.transform.Find("Down/Down"));
        SetUpButton(m_GUI.transform.Find("Up/Up"));

        SetUpButton(m_GUI.transform.Find("Selection/Button"));
        SetUpButton(m_GUI.transform.Find("MapButton"));

        ReactivateButtons();
        FadeToAlpha(null);
    }

    void PlayThemeAudio()
    {
        // An active volume tween would keep overwriting the volume, so it is disabled before the
        // volume is forced back to full.
        if (m_GUI.transform.Find("ThemeAudio").GetComponent<TweenAudioVolume>() != null && 
            m_GUI.transform.Find("ThemeAudio").GetComponent<TweenAudioVolume>().isActiveAndEnabled)
        {
            m_GUI.transform.Find("ThemeAudio").GetComponent<TweenAudioVolume>().enabled = false;
        }

        m_GUI.transform.Find("ThemeAudio").GetComponent<AudioSource>().volume = 1.0f;
        m_GUI.transform.Find("ThemeAudio").GetComponent<AudioSource>().Play();
    }

    void Update () {

        if (m_IsInGame && Input.GetKeyDown(KeyCode.Escape))
        {
            PressMap(false);
        }

        // The Up and Down containers are toggled every frame from CameraControll, separately from
        // the inner buttons that ReactivateButtons swaps.
        var floor = CameraControll.CallGetCurrentFloor();
        m_UpButton.SetActive(CameraControll.CallCanMoveToFloor(floor + 1));
        m_DownButton.SetActive(CameraControll.CallCanMoveToFloor(floor - 1));
    }

    /// <summary>
    /// On floor 3 the Up button is replaced by its deactivated twin, and on floor 0 the Down button
    /// is; on any other floor both live buttons show.
    /// </summary>
    public void ReactivateButtons()
    {
        m_GUI.transform.Find("Up/Up").gameObject.SetActive(CameraControll.CallGetCurrentFloor() != 3);
        m_GUI.transform.Find("Down/Down").gameObject.SetActive(CameraControll.CallGetCurrentFloor() != 0);

        m_GUI.transform.Find("Up/Up_Deactivated").gameObject.SetActive(CameraControll.CallGetCurrentFloor() == 3);
        m_GUI.transform.Find("Down/Down_Deactivated").gameObject.SetActive(CameraControll.CallGetCurrentFloor() == 0);
    }

    /// <summary>
    /// The fader becomes a raycast target before the tween starts, so clicks are blocked while the
    /// alpha rises from 0 to 1 over 0.7 seconds.
    /// </summary>
    public void FadeToBlack(UITweener.OnFinished action) {
        m_Fader.enabled = true;
        m_Fader.raycastTarget = true;
        TweenTextColor.Begin(m_Fader.gameObject, 0.7f, new Color(1, 1, 1, 0), Color.white, () => {
            action?.Invoke();
        });
    }

    /// <summary>
    /// Raycasts are released at once, but the Image stays enabled until the tween ends, and only
    /// then does the optional callback run.
    /// </summary>
    public void FadeToAlpha(UITweener.OnFinished action) {
        m_Fader.raycastTarget = false;
        TweenTextColor.Begin(m_Fader.gameObject, 0.7f, Color.white, new Color(1, 1, 1, 0), () => {
            m_Fader.enabled = false;
            action?.Invoke();
        });
    }

    /// <summary>
    /// The analytics event, audio switch and closing of character selection happen immediately; the
    /// state change, stopping in-game audio and disabling input wait until the screen is fully
    /// black.
    /// </summary>
    public void PressMap(bool fromShip = false) {

        AnalyticsManager.Instance.guiLogEvent("Game_back_to_map_button");
        m_IsInGame = false;
        PlayThemeAudio();
        if (CharacterSelection.Instance.IsOpened())
        {
            CharacterSelection.Instance.TogglePanel();
        }
        FadeToBlack(() => {
            StateManager.Instance.SetState(new IslandState(new GamePlayState(World.Instance.GetWorld()), GameStateAnimationValue.StaticOn, fromShip));
            FadeToAlpha(null);

            IngameAudio.Instance.StopVolume();

            InputProcess.Instance.EnableInputs(false);
        });
    }

    /// <summary>
    /// The floor index is not range-checked here; Update hides the buttons whose target floor
    /// CameraControll rejects.
    /// </summary>
    void LowerFloor() {
        var crt_floor = CameraControll.CallGetCurrentFloor();
        CameraControll.CallElevatorSwitchFloor(crt_floor - 1);
        ReactivateButtons();
    }

    void UpperFloor() {
        var crt_floor = CameraControll.CallGetCurrentFloor();
        CameraControll.CallElevatorSwitchFloor(crt_floor + 1);
        ReactivateButtons();
    }

    public void ToggleMapButton(bool on)
    {
        m_MapButton.interactable = on;
    }
}
