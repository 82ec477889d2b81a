/*
 * Tests sound behaviour end to end. Each test boots the game scene and registers named one-second
 * clips in the sound manager. It builds objects under the game world root, drives the engine loop
 * with touches, drags, direct calls and timed steps, and checks the AudioSources found under those
 * objects. Covered are tap sounds, a looping drag sound, zone ambience tied to the camera, the
 * in-game volume fade, the harpsichord, the sheep fifes with the band's dancing, and the snake
 * answering a flute. Make and Character place objects under DestinationManager's game world root,
 * so every test calls them after Boot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class AudioTests : GameTestBase
{
  // The boot scene with the sounds' data holding one clip per name, and the physics hub a world scene holds.
  static void Boot(params string[] sounds)
  {
    // The scene is built with the app's Intro flag cleared, and the three physics components are
    // then added to the root it returns.
    GameObject root = BootScene.Build(app => app.Intro = false);
    root.AddComponent<PhysicsBroadphase>();
    root.AddComponent<PhysicsButtons>();
    root.AddComponent<GravityManager>();
    // Ground goes under the game world root, the same parent that Make and Character use for their
    // objects.
    Ground("Ground", DestinationManager.Instance.m_GameWorldRoot);
    foreach (string s in sounds)
    {
      // Each name becomes one entry in the pick list, with a one-second clip of the same name, and
      // a SoundType of that name is expected to play it; a name given twice adds two entries.
      SoundManager.Instance.GetParameters().m_Pick.Add(new CustomSound2() { m_SoundEnum = s, m_AudioClip = Clip(s, 1f) });
    }
    // Five steps run once the list is filled, before any test object exists.
    EngineLoop.Step(5);
  }

  static AudioClip Clip(string name, float seconds)
  {
    // The sample count is taken at 44100 per second and truncated by the cast: 1 second gives
    // 44100 samples and 2.5 seconds gives 110250.
    return new AudioClip() { name = name, m_Samples = (int)(44100 * seconds) };
  }

  static T Make<T>(string name, Vector3 position) where T : Component
  {
    // The Body child with its circle body is made before T is added, so it already exists when T's
    // component is attached.
    GameObject go = Child(DestinationManager.Instance.m_GameWorldRoot.gameObject, name, position);
    new GameObject("Body").AddComponent<PhysicsSingleCircle>().transform.SetParent(go.transform, false);
    return go.AddComponent<T>();
  }

  static List<AudioSource> Sources(Component under)
  {
    List<AudioSource> result = new List<AudioSource>();
    // Inactive children are searched too. Each AudioController adds its object's AudioSource, or
    // null if that object has none, so the count equals the number of controllers.
    foreach (AudioController c in under.GetComponentsInChildren<AudioController>(true))
    {
      result.Add(c.GetComponent<AudioSource>());
    }
    return result;
  }

  [Fact]
  public void ATapPlaysItsSoundThroughTheSoundManagerUntilTheClipEnds()
  {
    Boot("P_Wood");
    // Two clickable objects are made: one with a registered sound name, and one whose SoundType is
    // built from null, which is expected to create no audio at all.
    AudioOnClick wood = Make<AudioOnClick>("Wood", new Vector3(1, 1, 0));
    Set(wood, "m_Sound", new SoundType("P_Wood"));
    AudioOnClick silent = Make<AudioOnClick>("Silent", new Vector3(-2, 1, 0));
    Set(silent, "m_Sound", new SoundType(null));
    EngineLoop.Step(2);

    // A tap is a touch down and a touch up at the object's world point converted to screen space,
    // with a step after each so the press and the release fall in separate frames.
    EngineLoop.TouchDown(0, Screen(new Vector3(1, 1, 0)));
    EngineLoop.Step();
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    // Exactly one source is expected under the tapped object, playing the registered clip once
    // without looping.
    AudioSource source = Assert.Single(Sources(wood));
    Assert.Equal("P_Wood", source.clip.name);
    Assert.True(source.isPlaying);
    Assert.False(source.loop);

    EngineLoop.TouchDown(0, Screen(new Vector3(-2, 1, 0)));
    EngineLoop.Step();
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    Assert.Empty(Sources(silent));

    // The sound lives for its clip's length and one second more.
    EngineLoop.StepSeconds(2.5f);
    // With a 1-second clip the source should be gone after 2 seconds; stepping 2.5 seconds leaves
    // half a second of margin.
    Assert.Empty(Sources(wood));
    NoErrors();
  }

  [Fact]
  public void ADraggedBrushLoopsItsSoundWhileMovingAndStopsWhenHeldStillOrReleased()
  {
    Boot("P_Brush");
    LoopSoundWhileDragging brush = Make<LoopSoundWhileDragging>("Brush", new Vector3(0, 0, 0));
    brush.gameObject.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    brush.gameObject.AddComponent<StandardDynamicBehaviourModel>();
    brush.gameObject.AddComponent<DynamicPosition>();
    Set(brush, "m_Sound", new SoundType("P_Brush"));
    EngineLoop.Step(2);
    // No source exists before any drag.
    Assert.Empty(Sources(brush));

    EngineLoop.TouchDown(0, Screen(Vector3.zero));
    EngineLoop.Step();
    // Twenty moves of 0.2 units, one per step, carry the touch from x 0 to x 4, so the brush keeps
    // moving the whole time.
    for (int i = 1; i <= 20; i++)
    {
      EngineLoop.TouchMove(0, Screen(new Vector3(i * 0.2f, 0, 0)));
      EngineLoop.Step();
    }
    // While the drag moves, a single looping source is expected, enabled and above half volume.
    AudioSource source = Assert.Single(Sources(brush));
    Assert.Equal("P_Brush", source.clip.name);
    Assert.True(source.loop);
    Assert.True(source.enabled);
    Assert.True(source.volume > 0.5f);

    // Holding the touch still for a second disables this same source rather than removing it,
    // which is why the reference taken above can still be checked.
    EngineLoop.StepSeconds(1);
    Assert.False(source.enabled);

    // A jump from x 4 back to 0 counts as movement again and re-enables the source within three
    // steps. Releasing the touch then disables it within a second.
    EngineLoop.TouchMove(0, Screen(new Vector3(0, 0, 0)));
    EngineLoop.Step(3);
    Assert.True(source.enabled);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.False(source.enabled);
    NoErrors();
  }

  [Fact]
  public void TheAmbienceOfAZoneFollowsTheCamera()
  {
    Boot();
    AmbienceManager ambience = new GameObject("Ambience").AddComponent<AmbienceManager>();
    // The record's Key matches the clip's name Wind, and its Volume of 0.5 is the level the zone's
    // source is expected to reach.
    Set(ambience, "m_Volumes", new[] { new AmbienceRecord() { Key = "Wind", Volume = 0.5f } });
    AudioZone zone = Make<AudioZone>("WindZone", new Vector3(0, 0, 0));
    Set(zone, "m_SoundSource", Clip("Wind", 10f));
    // No sound names are registered in this test; the zone's clip is assigned directly, and three
    // seconds give its source time to appear and settle.
    EngineLoop.StepSeconds(3);
    AudioSource source = Assert.Single(Sources(zone));
    Assert.True(source.loop);
    Assert.Equal(0.5f, source.volume, 3);

    // Far beyond the screen's side the zone falls silent; back on screen it is heard again.
    CameraControll.Instance.GetCamera().transform.position += new Vector3(40, 0, 0);
    // Moving the camera 40 units along x puts the zone far off screen, and three seconds bring the
    // volume to 0. Moving back by the same amount brings it to 0.5 again.
    EngineLoop.StepSeconds(3);
    Assert.Equal(0f, source.volume, 3);
    CameraControll.Instance.GetCamera().transform.position -= new Vector3(40, 0, 0);
    EngineLoop.StepSeconds(3);
    Assert.Equal(0.5f, source.volume, 3);
    NoErrors();
  }

  [Fact]
  public void TheInGameVolumeRisesWhenTheWorldIsEnteredAndFallsWhenItIsLeft()
  {
    Boot("P_Wood");
    // Two audios of the same registered clip are created, one under the game world root and one
    // under the GUI holder; the two calls also differ in their last argument.
    SoundManager.Instance.CreateAudio("P_Wood", 0, true, DestinationManager.Instance.m_GameWorldRoot, true);
    SoundManager.Instance.CreateAudio("P_Wood", 0, true, GlobalDestinationManager.Instance.m_Gui, false);
    AudioSource world = DestinationManager.Instance.m_GameWorldRoot.GetComponentInChildren<AudioSource>();
    AudioSource other = GlobalDestinationManager.Instance.m_Gui.GetComponentInChildren<AudioSource>();
    EngineLoop.Step();
    // One step in, the world source is part way up (between 0.01 and 0.5) while the GUI source is
    // already at 1. Two seconds later the world source is at 1 too.
    Assert.InRange(world.volume, 0.01f, 0.5f);
    Assert.Equal(1f, other.volume);
    EngineLoop.StepSeconds(2);
    Assert.Equal(1f, world.volume, 3);

    ((GamePlayState)StateManager.Instance.GetState()).OnMap();
    // After the state switches to the map, only the world source falls, reaching 0 within three
    // seconds; the GUI source stays at 1.
    EngineLoop.StepSeconds(3);
    Assert.Equal(0f, world.volume, 3);
    Assert.Equal(1f, other.volume);
    NoErrors();
  }

  [Fact]
  public void TheHarpsichordPlaysWhileSomeoneSitsAtItLouderWithItsLidOpen()
  {
    // The three clip names come from CastleSounds, so the harpsichord's music and its lid sound
    // find registered clips.
    Boot(CastleSounds.Floor3.Klavesinas1, CastleSounds.Floor3.PianoOpen, CastleSounds.Floor3.PianoClose);
    Harpsichord harpsichord = null;
    Animator lid = null;
    HarpsichordChairSHA chair = null;
    Snapper snapper = null;
    // The objects are made inside BuildScene's callback; the locals are filled there and used
    // after it returns.
    EngineLoop.BuildScene(() =>
    {
      harpsichord = Make<Harpsichord>("Harpsichord", new Vector3(2, 0, 0));
      lid = harpsichord.gameObject.AddComponent<Animator>();
      Set(harpsichord, "m_Animator", lid);
      Set(harpsichord, "m_MusicParticles", harpsichord.gameObject.AddComponent<ParticleSystem>());
      GameObject c = new GameObject("Chair");
      chair = c.AddComponent<HarpsichordChairSHA>();
      Transform spot = Child(c, "Spot").transform;
      // The chair's only snap point is its Spot child. Snap and Release below are called directly
      // with the player's Snapper instead of dragging the player.
      Set(chair, "m_SnapTransforms", new List<Transform> { spot });
      Set(chair, "m_Harpsichord", harpsichord);
      Set(chair, "m_Particles", c.AddComponent<ParticleSystem>());
      GameObject player = new GameObject("Princess");
      player.AddComponent<ObjectBase>();
      snapper = player.AddComponent<Snapper>();
    });
    EngineLoop.StepSeconds(2);
    Assert.Empty(Sources(harpsichord));

    // Seating the player starts the Klavesinas1 clip looping at 0.25 volume while the lid is
    // closed.
    chair.Snap(snapper);
    EngineLoop.StepSeconds(1);
    AudioSource music = Assert.Single(Sources(harpsichord));
    Assert.Equal(CastleSounds.Floor3.Klavesinas1, music.clip.name);
    Assert.True(music.enabled && music.loop);
    Assert.Equal(0.25f, music.volume, 2);

    // A tap at the harpsichord's position opens the lid (its Opened bool), raises the same music
    // source to 1 and adds another source playing PianoOpen.
    EngineLoop.TouchDown(0, Screen(new Vector3(2, 0, 0)));
    EngineLoop.Step();
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.True(lid.GetBool("Opened"));
    Assert.Equal(1f, music.volume, 2);
    Assert.Contains(Sources(harpsichord), a => a.clip.name == CastleSounds.Floor3.PianoOpen);

    // Releasing the player disables the music source within a second.
    chair.Release(snapper);
    EngineLoop.StepSeconds(1);
    Assert.False(music.enabled);
    NoErrors();
  }

  /// <summary>
  /// The trigger lives on a Hand child of a world character. Callers reach the character from the
  /// trigger through GetComponentInParent or GetParentCharacter.
  /// </summary>
  static CharacterTrigger Character(string name, Vector3 position)
  {
    GameObject go = Child(DestinationManager.Instance.m_GameWorldRoot.gameObject, name, position);
    go.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    go.AddComponent<CharacterBase>();
    go.AddComponent<CharacterBehaviourDecision>();
    return Child(go, "Hand").AddComponent<CharacterTrigger>();
  }

  [Fact]
  public void SheepFifesPlayWhileHeldInTimeWithEachOtherAndTheBandMakesCharactersNearThemDance()
  {
    Boot("P_Fife");
    MusicBandLogic band = RegisterManager.Instance.gameObject.AddComponent<MusicBandLogic>();
    // The dance range is 3 units. Near, at x -1, is 2 from the player at -3, and Far, at 6, is 9
    // away, so only Near is expected to dance once the player plays.
    Set(band, "m_MinDistanceForDance", 3f);
    CharacterTrigger player = Character("Player", new Vector3(-3, 0, 0));
    CharacterTrigger second = Character("Second", new Vector3(-4, 0, 0));
    CharacterTrigger near = Character("Near", new Vector3(-1, 0, 0));
    CharacterTrigger far = Character("Far", new Vector3(6, 0, 0));
    SheepFife[] fifes = new SheepFife[2];
    for (int i = 0; i < 2; i++)
    {
      // Both fifes start at the origin under the world root and share the one registered tune.
      fifes[i] = Make<SheepFife>("Fife", Vector3.zero);
      Set(fifes[i], "m_Music", new SoundType("P_Fife"));
    }
    EngineLoop.Step(3);

    // Mounting puts the fife in the character's hand.
    fifes[0].transform.SetParent(player.transform, false);
    // OnMountedSilent is called directly after reparenting. A second later the fife's single
    // source is enabled, looping and playing, and the holder's InstrumentDecisionType is on.
    fifes[0].OnMountedSilent(player);
    EngineLoop.StepSeconds(1);
    AudioSource music = Assert.Single(Sources(fifes[0]));
    Assert.True(music.enabled && music.loop && music.isPlaying);
    Assert.True(player.GetComponentInParent<BehaviourDecisionBase>().Get<InstrumentDecisionType>().IsOn());
    Assert.True(band.IsDancing(near.GetParentCharacter()));
    Assert.False(band.IsDancing(far.GetParentCharacter()));

    // A second fife of the same tune joins in time with the first.
    fifes[1].transform.SetParent(second.transform, false);
    fifes[1].OnMountedSilent(second);
    // This is checked without stepping: the second fife's source starts at the first one's
    // playback time, to two decimals.
    Assert.Equal(music.time, Assert.Single(Sources(fifes[1])).time, 2);

    // Unmounting both fifes disables the first fife's source and ends Near's dance within a
    // second.
    fifes[0].OnUnMounted(player);
    fifes[1].OnUnMounted(second);
    EngineLoop.StepSeconds(1);
    Assert.False(music.enabled);
    Assert.False(band.IsDancing(near.GetParentCharacter()));
    NoErrors();
  }

  [Fact]
  public void TheSnakeComesOutOfItsBasketTowardAFlutePlayerNearItAndGoesBackAfter()
  {
    Boot();
    SnakeFluteLogic logic = RegisterManager.Instance.gameObject.AddComponent<SnakeFluteLogic>();
    // The flute range is 3 units around the snake at the origin: Near, at x -2, is inside it and
    // Far, at 8, is outside.
    Set(logic, "m_MinDistanceForFlute", 3f);
    SnakeGO snake = new GameObject("Snake").AddComponent<SnakeGO>();
    Animator animator = new GameObject("Body").AddComponent<Animator>();
    animator.transform.SetParent(snake.transform, false);
    SnakeFluteDecisionType far = Character("Far", new Vector3(8, 0, 0)).GetComponentInParent<BehaviourDecisionBase>().Get<SnakeFluteDecisionType>();
    SnakeFluteDecisionType near = Character("Near", new Vector3(-2, 0, 0)).GetComponentInParent<BehaviourDecisionBase>().Get<SnakeFluteDecisionType>();
    EngineLoop.Step(3);

    // The decisions are switched directly, and the Out bool is read right after each switch
    // without any step in between.
    far.SetOn(true);
    Assert.False(animator.GetBool("Out"));
    near.SetOn(true);
    Assert.True(animator.GetBool("Out"));
    // A negative x scale is expected while the flute player stands to the left of the snake.
    Assert.True(snake.transform.localScale.x < 0);
    near.SetOn(false);
    Assert.False(animator.GetBool("Out"));
    NoErrors();
  }
}
