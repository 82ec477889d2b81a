/*
 * Drives the menus, floor moves, elevators, HUD, language tables, hints and achievement effects
 * through the simulated engine loop, one scenario per test. Each test boots the boot scene with or
 * without its intro. It then taps the screen point of an object, or invokes a button's handler,
 * and steps frames or seconds so fades and animations finish. Finally it checks the StateManager
 * state, which objects are active, the camera's floor and position, and saved PlayerPrefs. Objects
 * the boot scene lacks are built by hand, with their fields filled through Set before they are
 * switched on. Each test ends with NoErrors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class GuiTests : GameTestBase
{
  /// <summary>
  /// The language tests change EngineLoop.SystemLanguage, so it is set back to English before the
  /// base teardown resets the engine, leaving the next test on the default language.
  /// </summary>
  public override void Dispose()
  {
    EngineLoop.SystemLanguage = SystemLanguage.English;
    base.Dispose();
  }

  /// <summary>
  /// Builds the boot scene with the intro on or off and runs ten frames so its objects have started
  /// before a test touches them. Tests booted with false go on straight in the world, on floor 0,
  /// as the floor, elevator and hint tests expect.
  /// </summary>
  private static void Boot(bool intro)
  {
    BootScene.Build(app => app.Intro = intro);
    EngineLoop.Step(10);
  }

  // The in-game HUD as its scene holds it: floor buttons with their dimmed twins, home, map, fader, theme.
  private static GameObject Hud()
  {
    // The root stays inactive while the tree is built, so the GameHUD added below gets no Awake or
    // OnEnable until its m_GUI is set. Switching the root on at the end starts it with every child
    // in place.
    GameObject hud = new GameObject("HUD");
    hud.SetActive(false);
    GameObject gui = Make("GUI", hud.transform);
    // Each side holder keeps the live button and a plain twin named side + "_Deactivated". The HUD
    // test expects the twin shown instead of the button where that move can't be made, as Down on
    // the ground floor.
    foreach (string side in new[] { "Up", "Down" })
    {
      Transform holder = Make(side, gui.transform).transform;
      Make(side, holder, typeof(Image), typeof(Button));
      Make(side + "_Deactivated", holder);
    }
    Make("Home", gui.transform, typeof(Image), typeof(Button));
    Make("MapButton", gui.transform, typeof(Image), typeof(Button));
    Make("Button", Make("Selection", gui.transform).transform, typeof(Image), typeof(Button));
    Make("Fader", gui.transform, typeof(Image));
    Make("ThemeAudio", gui.transform, typeof(AudioSource));
    // GameHUD is handed the GUI object as m_GUI while the root is still off.
    Set(hud.AddComponent<GameHUD>(), "m_GUI", gui);
    hud.SetActive(true);
    return gui;
  }

  /// <summary>
  /// Gives the object the listed components and parents it with worldPositionStays false, so it
  /// keeps a zero local position under its parent. A null parent leaves it at the scene root.
  /// </summary>
  private static GameObject Make(string name, Transform parent, params Type[] components)
  {
    GameObject go = new GameObject(name, components);
    go.transform.SetParent(parent, false);
    return go;
  }

  /// <summary>
  /// Reads activeSelf, not activeInHierarchy, so a child counts as shown even while a parent is
  /// off. If the path is missing, Find returns null and reading gameObject throws.
  /// </summary>
  private static bool Active(Component root, string path)
  {
    return root.transform.Find(path).gameObject.activeSelf;
  }

  // A tap at the place on the screen of a UI button, or of an island or level of the map (its collider takes it),
  // or that many pixels to its right, then the fades.
  private static void Click(Component root, string path, float beside = 0)
  {
    // The tests pass beside = 260 to tap just off a button and then check that the state has not
    // changed, so a button must react only inside its own area.
    TapGui(root.transform.Find(path), beside);
    // Three seconds covers the fade out and in between menus, so checks made right after a Click
    // see the finished switch.
    EngineLoop.StepSeconds(3);
  }

  // A HUD button pressed in code: in the world the game keeps the event system off, so no tap reaches it.
  private static void Press(GameObject gui, string path)
  {
    // Calls the button's onClick listeners directly, then waits three seconds like Click, so a
    // floor check can follow straight after.
    gui.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    EngineLoop.StepSeconds(3);
  }

  private static void Touch(Transform t, bool release = true)
  {
    // Finger 0 goes down at the screen point of the world position, one frame per touch event.
    // With release false the finger stays down for holds such as hints and elevator buttons, and
    // the caller lifts it with TouchUp(0).
    EngineLoop.TouchDown(0, Screen(t.position));
    EngineLoop.Step();
    if (release)
    {
      EngineLoop.TouchUp(0);
      EngineLoop.Step();
    }
  }

  private static void AtFloor(int floor, float x)
  {
    // Floors lie 12 world units apart: floor 2 at x 3 expects the camera at (3, 24, -10). The
    // position check therefore also needs the camera's move to have ended.
    Assert.Equal(floor, CameraControll.Instance.GetCurrentFloor());
    Assert.Equal(new Vector3(x, 12 * floor, -10), CameraControll.Instance.transform.position);
  }

  [Fact]
  public void IntroPlayAnIslandAndALevelLeadIntoTheWorldAtItsFloorAndBackReturns()
  {
    Boot(true);
    Assert.IsType<IntroState>(StateManager.Instance.GetState());
    Assert.True(Active(Intro.Instance, "Intro"));
    Assert.True(Intro.Instance.transform.Find("Intro/Play").GetComponent<Button>().interactable);
    // The GrownUps service is there on the intro and, as checked after Play, gone once the islands
    // open.
    Assert.NotNull(GlobalDestinationManager.Instance.m_Services.Find("GrownUps"));
    Assert.NotNull(GlobalDestinationManager.Instance.m_Gui.Find("GrownUpsIcon/GrownUpsIcon"));
    // A tap 260 pixels beside Play must leave the intro in place; the next Click on Play itself
    // opens the islands.
    Click(Intro.Instance, "Intro/Play", 260);
    Assert.IsType<IntroState>(StateManager.Instance.GetState());

    Click(Intro.Instance, "Intro/Play");
    Assert.IsType<IslandState>(StateManager.Instance.GetState());
    Assert.True(Active(IslandSelection.Instance, "Islands"));
    Assert.False(Active(Intro.Instance, "Intro"));
    Assert.Null(GlobalDestinationManager.Instance.m_Services.Find("GrownUps"));

    Click(IslandSelection.Instance, "Islands/Back");
    Assert.IsType<IntroState>(StateManager.Instance.GetState());
    Assert.False(Active(IslandSelection.Instance, "Islands"));
    Assert.True(Active(Intro.Instance, "Intro"));

    Click(Intro.Instance, "Intro/Play");
    // Same check for an island: beside it nothing happens, on it the Castle levels open and the
    // island menu closes.
    Click(IslandSelection.Instance, "Islands/Castle", 260);
    Assert.IsType<IslandState>(StateManager.Instance.GetState());
    Click(IslandSelection.Instance, "Islands/Castle");
    Assert.IsType<LevelSelectionState>(StateManager.Instance.GetState());
    Assert.True(Active(LevelSelection.Instance, "Levels"));
    Assert.False(Active(IslandSelection.Instance, "Islands"));
    // Kept so that reopening the Castle after Back can be checked to reuse this same
    // LevelSelection rather than build a new one.
    LevelSelection castle = LevelSelection.Instance;

    Click(LevelSelection.Instance, "Levels/Back");
    Assert.IsType<IslandState>(StateManager.Instance.GetState());
    Assert.False(Active(castle, "Levels"));
    Assert.True(Active(IslandSelection.Instance, "Islands"));

    Click(IslandSelection.Instance, "Islands/Castle");
    Assert.Same(castle, LevelSelection.Instance);
    Click(LevelSelection.Instance, "Levels/Floor2", 260);
    Assert.IsType<LevelSelectionState>(StateManager.Instance.GetState());
    // Choosing Floor2 enters the Castle world with the camera on floor 2 at x 3. The intro and
    // island menus are destroyed, and the GUI camera is switched off for the world.
    Click(LevelSelection.Instance, "Levels/Floor2");
    Assert.IsType<GamePlayState>(StateManager.Instance.GetState());
    Assert.Equal("Castle", World.Instance.GetWorld());
    AtFloor(2, 3);
    Assert.Null(Intro.Instance);
    Assert.Null(IslandSelection.Instance);
    Assert.False(GlobalDestinationManager.Instance.m_GuiCamera.enabled);
    NoErrors();
  }

  [Fact]
  public void FloorButtonsAndAnElevatorButtonMoveBetweenFloors()
  {
    Boot(false);
    Transform up = GameButtonsAnimator.Instance.transform.Find("Up/Arrow");
    Transform down = GameButtonsAnimator.Instance.transform.Find("Down/Arrow");
    // On the ground floor only the Up arrow shows. After one move both show, with Up 2.5 units
    // above Down.
    Assert.True(up.gameObject.activeSelf);
    Assert.False(down.gameObject.activeSelf);

    Touch(up);
    // The extra second lets the camera's floor move finish before AtFloor reads its position.
    EngineLoop.StepSeconds(1);
    AtFloor(1, 0);
    Assert.True(down.gameObject.activeSelf);
    Assert.Equal(2.5f, up.position.y - down.position.y, 3);

    Touch(up);
    EngineLoop.StepSeconds(1);
    AtFloor(2, 0);
    // At floor 2 the Up arrow hides, as Down did on floor 0.
    Assert.False(up.gameObject.activeSelf);

    Touch(down);
    EngineLoop.StepSeconds(1);
    AtFloor(1, 0);

    // The elevator's button of the ground floor, beside the cabin on the first floor.
    GameObject button = Make("Floor0", null, typeof(ElevatorButton));
    // y 17 puts the button on screen while the camera sits at floor 1, y 12; the button's own
    // floor number, 0 here, is where it sends the camera.
    button.transform.position = new Vector3(4, 17, 0);
    Make("Idle", button.transform, typeof(SpriteRenderer));
    Make("Body", button.transform, typeof(PhysicsSingleCircle));
    // Two frames let the new button and its collider start before the touch.
    EngineLoop.Step(2);
    // Held without release, the Idle sprite hides while pressed. After TouchUp it shows again, the
    // camera has gone to floor 0 and the Down arrow is hidden there.
    Touch(button.transform, false);
    Assert.False(button.transform.Find("Idle").GetComponent<SpriteRenderer>().enabled);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.True(button.transform.Find("Idle").GetComponent<SpriteRenderer>().enabled);
    AtFloor(0, 0);
    Assert.False(down.gameObject.activeSelf);
    NoErrors();
  }

  [Fact]
  public void ElevatorButtonsRideTheCabinsWithTheCameraAfterAWaitAndACabinSkipsAFloorItDoesNotServe()
  {
    Boot(false);
    // The camera starts on floor 1, so the button at y 17 is on screen and both cabins begin at
    // their floor-1 stop.
    CameraControll.Instance.SwitchFloor(1, 0, true);
    Transform[] cabins = new Transform[2];
    // Each elevator is built inactive so Elevator wakes with its fields set. Both list y 1 and 13
    // as stops for floors 0 and 1. Only cabin 0 has 25 as its third entry; cabin 1 has -1000
    // there, and the test expects cabin 1 to stay where it is when floor 2 is asked for.
    for (int i = 0; i < 2; i++)
    {
      GameObject elevator = new GameObject("Elevator");
      elevator.SetActive(false);
      cabins[i] = Make("Cabin", elevator.transform).transform;
      Elevator e = elevator.AddComponent<Elevator>();
      Set(e, "m_Floor", 1);
      Set(e, "m_Transform", cabins[i]);
      Set(e, "m_ElevatorCollider", cabins[i]);
      Set(e, "m_ElevatorFloorPosition", new List<float> { 1, 13, i == 0 ? 25 : -1000 });
      Set(e, "m_LoopSound", new SoundType("P_Wood"));
      elevator.SetActive(true);
    }
    GameObject button = Make("Floor0", null, typeof(ElevatorButton));
    button.transform.position = new Vector3(4, 17, 0);
    Make("Idle", button.transform, typeof(SpriteRenderer));
    Make("Body", button.transform, typeof(PhysicsSingleCircle));
    EngineLoop.Step(2);
    // With m_Floor 1, cabin 1 sits at its floor-1 stop, y 13, once two frames have run.
    Assert.Equal(13f, cabins[1].position.y);

    // After the tap: at 0.5 s the cabin still waits at 13, at 1.5 s it is between y 2 and 12, and
    // by 4.5 s both cabins are at y 1 with the camera on floor 0.
    Touch(button.transform);
    EngineLoop.StepSeconds(0.5f);
    Assert.Equal(13f, cabins[1].position.y);
    EngineLoop.StepSeconds(1f);
    Assert.InRange(cabins[1].position.y, 2f, 12f);
    EngineLoop.StepSeconds(3f);
    AtFloor(0, 0);
    Assert.Equal(1f, cabins[0].position.y, 3);
    Assert.Equal(1f, cabins[1].position.y, 3);
    // The ride also leaves an object named RockShardsLine in the scene.
    Assert.NotNull(GameObject.Find("RockShardsLine"));

    // The same button, now set to floor 2 and moved to y 5 on the ground-floor screen. Cabin 0
    // rises to 25 with the camera; cabin 1 stays at 1.
    button.GetComponent<ElevatorButton>().m_FloorNumber = 2;
    button.transform.position = new Vector3(4, 5, 0);
    Touch(button.transform);
    EngineLoop.StepSeconds(7f);
    AtFloor(2, 0);
    Assert.Equal(25f, cabins[0].position.y, 3);
    Assert.Equal(1f, cabins[1].position.y, 3);
    NoErrors();
  }

  [Fact]
  public void TheHudButtonsMoveBetweenFloorsAndItsMapButtonOpensTheIslands()
  {
    Boot(false);
    GameObject gui = Hud();
    // The HUD starts on floor 0, so Down shows its dimmed twin instead of the live button.
    EngineLoop.Step(2);
    Assert.False(Active(gui.transform, "Down/Down"));
    Assert.True(Active(gui.transform, "Down/Down_Deactivated"));

    // Up then shows the live Down button. Up again reaches 2, and Down returns to 1.
    Press(gui, "Up/Up");
    AtFloor(1, 0);
    Assert.True(Active(gui.transform, "Down/Down"));
    Assert.False(Active(gui.transform, "Down/Down_Deactivated"));
    Press(gui, "Up/Up");
    Press(gui, "Down/Down");
    AtFloor(1, 0);

    // The map button opens the islands, and the HUD's fader image ends disabled once the fade is
    // over.
    Press(gui, "MapButton");
    Assert.IsType<IslandState>(StateManager.Instance.GetState());
    Assert.True(Active(IslandSelection.Instance, "Islands"));
    Assert.False(gui.transform.Find("Fader").GetComponent<Image>().enabled);
    NoErrors();
  }

  [Fact]
  public void TheMapOpensFromTheWorldAndBackReturnsToTheSameFloor()
  {
    Boot(false);
    // Camera on floor 2 at x -4, that is (-4, 24, -10); the map object at (-8, 27) lies on that
    // screen. Back from the islands must restore both the floor and the x.
    CameraControll.Instance.SwitchFloor(2, -4, true);
    GameObject map = Make("Map", null, typeof(MapButton));
    map.transform.position = new Vector3(-8, 27, 0);
    Make("Body", map.transform, typeof(PhysicsSingleCircle));
    EngineLoop.Step(2);

    Touch(map.transform);
    EngineLoop.StepSeconds(3);
    Assert.IsType<IslandState>(StateManager.Instance.GetState());
    Assert.True(Active(IslandSelection.Instance, "Islands"));
    Assert.False(Active(Intro.Instance, "Intro"));
    Assert.True(GlobalDestinationManager.Instance.m_GuiCamera.enabled);

    Click(IslandSelection.Instance, "Islands/Back");
    Assert.IsType<GamePlayState>(StateManager.Instance.GetState());
    Assert.Equal("Castle", World.Instance.GetWorld());
    AtFloor(2, -4);
    Assert.Null(IslandSelection.Instance);
    NoErrors();
  }

  /// <summary>
  /// German and Arabic labels come from the language table; Unknown has no column of its own and
  /// gets English. Changing to French afterwards rewrites the same Text in place.
  /// </summary>
  [Theory]
  [InlineData(SystemLanguage.German, "Spielen")]
  [InlineData(SystemLanguage.Arabic, "العب")]
  [InlineData(SystemLanguage.Unknown, "Play")]
  public void ThePlayLabelFollowsTheSystemLanguageWithEnglishForTheRest(SystemLanguage language, string label)
  {
    EngineLoop.SystemLanguage = language;
    Boot(true);
    Text text = Intro.Instance.transform.Find("Intro/Play/Label").GetComponent<Text>();
    Assert.Equal(label, text.text);

    LanguageManager.Instance.ChangeLanguage(SystemLanguage.French, false);
    Assert.Equal("Jouer", text.text);
    NoErrors();
  }

  [Fact]
  public void AWordMissingInALanguageFallsBackToEnglishAndATextIsRewrittenOnlyOnAChange()
  {
    EngineLoop.SystemLanguage = SystemLanguage.German;
    Boot(false);
    LanguageManager languages = LanguageManager.Instance;
    // Adds a Sea row whose German cell is empty. The broken string loaded next must leave this row
    // and the built-in Play row answering, with NoErrors still passing at the end.
    languages.Load2("{\"Languages\":[{\"Key\":\"Sea\",\"English\":\"Sea\",\"French\":\"Mer\",\"German\":\"\"}]}", false);
    languages.Load2("{ broken", false);
    SystemLanguage used;
    // An empty German value falls back to English and reports English as used; a key in no row
    // comes back as "???" plus the key.
    Assert.Equal("Sea", languages.GetTextValue("Sea", out used));
    Assert.Equal(SystemLanguage.English, used);
    Assert.Equal("???Cloud", languages.GetTextValue("Cloud", out used));
    Assert.Equal("Spielen", languages.GetTextValue("Play", out used));

    GameObject sign = new GameObject("Sign");
    // LocalizedText takes the TextMesh text, Sea, as its key and translates once when added.
    // Overwriting the text and calling Translate with the language unchanged leaves "drawn"; a
    // real change rewrites it from the key, to French "Mer".
    sign.AddComponent<TextMesh>().text = "Sea";
    LocalizedText localized = sign.AddComponent<LocalizedText>();
    Assert.Equal("Sea", sign.GetComponent<TextMesh>().text);
    sign.GetComponent<TextMesh>().text = "drawn";
    localized.Translate();
    Assert.Equal("drawn", sign.GetComponent<TextMesh>().text);
    languages.ChangeLanguage(SystemLanguage.French, false);
    Assert.Equal("Mer", sign.GetComponent<TextMesh>().text);
    NoErrors();
  }

  // A toy whose hint hand points at the bed while it is held.
  private static DynamicHint Toy(out Transform bed)
  {
    // Toy at (2, 1) with a collider the finger can take, and the bed at (-3, 2) as the hint's
    // destination. Two frames start both before the caller touches the toy.
    GameObject toy = Make("Toy", null, typeof(StaticObject), typeof(DynamicHint));
    toy.transform.position = new Vector3(2, 1, 0);
    Make("Body", toy.transform, typeof(PhysicsSingleCircle));
    bed = Make("Bed", null).transform;
    bed.position = new Vector3(-3, 2, 0);
    DynamicHint hint = toy.GetComponent<DynamicHint>();
    Set(hint, "m_HintPrefab", "Hand");
    Set(hint, "m_HintKey", "bed");
    Set(hint, "m_Destination", bed);
    Set(hint, "m_DependantWorld", "Ship");
    EngineLoop.Step(2);
    return hint;
  }

  private static Transform Hand()
  {
    // The shown hand is found as Hand(Clone) under the HintsManager, or null when none is out.
    return HintsManager.Instance.transform.Find("Hand(Clone)");
  }

  [Fact]
  public void AHintAppearsAtItsPlaceWhileHeldIsCountedAfterItsAnimationAndGoesOnRelease()
  {
    Boot(false);
    Transform bed;
    DynamicHint hint = Toy(out bed);

    // Held, the hand appears at the bed at once, yet nothing is saved under HintsManagerJson. The
    // count is written only after its animation, three seconds on, when its scale has reached 1.4.
    Touch(hint.transform, false);
    EngineLoop.Step();
    Assert.NotNull(Hand());
    Assert.Equal(bed.position, Hand().position);
    Assert.Equal(string.Empty, PlayerPrefs.GetString("HintsManagerJson", ""));
    EngineLoop.StepSeconds(3);
    Assert.Equal(1.4f * Vector3.one, Hand().localScale);
    Assert.Equal("{\"Keys\":[\"bed\"],\"Counts\":[1]}", PlayerPrefs.GetString("HintsManagerJson", ""));

    // Lifting the finger removes the hand within a second.
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.Null(Hand());
    NoErrors();
  }

  [Fact]
  public void AHintShowsEveryThirdTimeFiveTimesAtMostNotOnceForgottenAndRemembersAcrossStarts()
  {
    Boot(false);
    Transform bed;
    DynamicHint hint = Toy(out bed);

    // Let go before the hand has finished: not counted, so the next hold shows it again.
    Touch(hint.transform);
    EngineLoop.StepSeconds(1);
    Touch(hint.transform, false);
    Assert.NotNull(Hand());
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);

    HintsManager hints = HintsManager.Instance;
    string shown = string.Empty;
    // Eighteen asks in a row, each show added: the key shows on asks 1, 4, 7, 10 and 13, every
    // third time, and after five showings never again.
    for (int i = 0; i < 18; i++)
    {
      bool show = hints.MustShowKey("bed");
      if (show)
        hints.Add("bed");
      shown += show ? "T" : "F";
    }
    Assert.Equal("TFFTFFTFFTFFTFFFFF", shown);
    // Forget stops the key at once. After Restart on the same data folder, holding the toy shows
    // no hand, while an unrelated key, door, still shows.
    hint.Forget();
    Assert.False(hints.MustShowKey("bed"));

    Restart();
    Boot(false);
    hint = Toy(out bed);
    Touch(hint.transform, false);
    Assert.Null(Hand());
    Assert.True(HintsManager.Instance.MustShowKey("door"));
    NoErrors();
  }

  [Fact]
  public void AHintThatWouldLeaveTheScreenOnTheLeftIsMirroredToTheToysRight()
  {
    Boot(false);
    Transform bed;
    DynamicHint hint = Toy(out bed);
    // Toy at x -5 and bed at x -8 would put the hand 3 to the toy's left. It is mirrored 3 to the
    // right, x -2, keeping y 2, with its x scale flipped to -1.4.
    hint.transform.position = new Vector3(-5, 1, 0);
    bed.position = new Vector3(-8, 2, 0);
    EngineLoop.Step();

    Touch(hint.transform, false);
    EngineLoop.StepSeconds(1);
    Assert.Equal(new Vector3(-2, 2, 0), Hand().position);
    Assert.Equal(new Vector3(-1.4f, 1.4f, 1.4f), Hand().localScale);
    NoErrors();
  }

  [Fact]
  public void ADoorWithAnEmptyKeyHolderShowsItsHintOnATouchAndTheHintGoesByItself()
  {
    Boot(false);
    GameObject door = Make("Door", null, typeof(StaticObject), typeof(DoorHint));
    door.transform.position = new Vector3(1, 2, 0);
    Make("Body", door.transform, typeof(PhysicsSingleCircle));
    Transform keyhole = Make("Keyhole", door.transform).transform;
    StaticHint hint = Make("Hint", door.transform, typeof(StaticHint)).GetComponent<StaticHint>();
    Set(hint, "m_HintPrefab", "Hand");
    Set(hint, "m_HintKey", "door");
    Set(hint, "m_Destination", keyhole);
    Set(door.GetComponent<DoorHint>(), "m_Hint", hint);
    EngineLoop.Step(2);

    // Held on: the hand shows at the keyhole and goes after its animation (a blank clip here) by itself.
    Touch(door.transform, false);
    // The keyhole is left at the door's own position, (1, 2, 0), because Make parents it at a zero
    // local position.
    Assert.Equal(keyhole.position, Hand().position);
    EngineLoop.StepSeconds(1);
    Assert.Null(Hand());
    NoErrors();
  }

  [Fact]
  public void AnAchievementShowsItsEffectAfterTheDelayAtTheMarkersRootFollowsItAndEnds()
  {
    Boot(false);
    GameObject hen = Make("Hen", null, typeof(AchievementMarker));
    Transform chick = Make("Chick", null).transform;
    chick.position = new Vector3(2, 1, 0);
    // The hen's marker gets the chick as its root, and the effect is expected at the chick and
    // follows it.
    Set(hen.GetComponent<AchievementMarker>(), "m_Root", chick);
    // The manager's m_Entities list is read once; the same list is checked as time passes.
    List<TrackingManagerEntityBase> tracked = (List<TrackingManagerEntityBase>)Field(AchievementManager.Instance, "m_Entities");
    EngineLoop.Step(2);

    // Delay 0.5 s: at 0.3 s the entity is already tracked but no effect named Null exists; by 0.6
    // s the effect is there, at the chick.
    hen.GetComponent<AchievementMarker>().StartAchievement(AchievementType.CharacterCreation, 0.5f);
    EngineLoop.StepSeconds(0.3f);
    Assert.Single(tracked);
    Assert.Null(AchievementManager.Instance.transform.Find("Null"));
    EngineLoop.StepSeconds(0.3f);
    Transform effect = AchievementManager.Instance.transform.Find("Null");
    Assert.Equal(chick.position, effect.position);

    chick.position = new Vector3(4, 1, 0);
    EngineLoop.Step();
    Assert.Equal(chick.position, effect.position);
    // About two seconds on, the effect is destroyed (== null uses Unity's destroyed-object check)
    // while the entity stays tracked; it leaves the list within nine more seconds.
    EngineLoop.StepSeconds(2);
    Assert.True(effect == null);
    Assert.Single(tracked);
    EngineLoop.StepSeconds(9);
    Assert.Empty(tracked);
    NoErrors();
  }
}
