/*
 * Builds small creature scenes in code (a ground, dragons, a fairy, hens with eggs, a bush
 * hideout, a bat hole and a parrot) and drives them with simulated touches and timed engine steps.
 * After each step it checks placement models, animator flags, decisions, parents and positions.
 * Each scene is wired inside EngineLoop.BuildScene, with private fields filled by name through
 * Set. A couple of Step calls then run before any input is sent. Every test calls Boot first so a
 * ground exists, and ends with NoErrors. The timing in the asserts (1.5 s to land, about 2 s
 * before sleep, 0.5 s bush clip) is what the steps are sized around.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The expectations here are all black-box. They read component state through the engine, Field and
/// the placement model each object is in, and never call the creature logic beyond the entry points
/// the game uses.
/// </summary>
public class CreaturesTests : GameTestBase
{
  // The boot scene and a ground; gold sand makes the ground a place for a dragon to sleep.
  private static void Boot(bool goldSand = false)
  {
    // Scene.Boot returns the ground transform. Landed objects in these tests end near y = -2.5,
    // which the asserts below -2 rely on.
    Transform ground = Scene.Boot();
    if (goldSand)
    {
      // Both components go on the ground itself, so every dragon that lands there is on gold sand;
      // tests without goldSand expect the dragon never to lie down.
      ground.gameObject.AddComponent<PositionHub>();
      ground.gameObject.AddComponent<DragonSleepMarker>();
    }
  }

  // A drag of 20 frames let go at once.
  private static void Drag(Vector3 from, Vector3 to) => Scene.Drag(from, to, 0, 20);

  // Unlike Scene.Child, the position is the local one and the parent may be none.
  private static GameObject Child(GameObject parent, string name, Vector3 position) => Make(name, position, parent == null ? null : parent.transform);

  /// <summary>
  /// Field returns object, so the cast unboxes; asking for the wrong T, such as string for an enum
  /// field, throws InvalidCastException rather than returning a default.
  /// </summary>
  private static T Get<T>(object target, string field) => (T)Field(target, field);

  /// <summary>
  /// The body sits on its own child at local zero, so it follows the parent's position. The m_Type
  /// value decides which kind of interaction the circle takes part in (click, static or dynamic
  /// interaction, snapper or holder).
  /// </summary>
  private static PhysicsSingleCircle Body(GameObject parent, string name, PhysicsBodyType type)
  {
    PhysicsSingleCircle body = Child(parent, name, Vector3.zero).AddComponent<PhysicsSingleCircle>();
    // m_Type is written by field name after AddComponent, so the body is already live with its
    // default type until this line runs.
    Set(body, "m_Type", type);
    return body;
  }

  // What makes an object draggable: its object data, behaviour model, position and click body.
  private static DynamicObject Draggable(GameObject go, Type model)
  {
    DynamicObject d = go.AddComponent<DynamicObject>();
    // A fresh default DataDynamicObject is used, so every draggable here has the same default
    // parameters.
    d.SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    // model must be a Component type, because AddComponent(Type) adds it as a component;
    // MakeDroppable passes StandardDynamicBehaviourModel unless told otherwise.
    go.AddComponent(model);
    go.AddComponent<DynamicPosition>();
    // Without this Click body a touch on the object would find nothing to grab; its local position
    // is zero, so a touch at the object's own position hits it.
    Body(go, "Click", PhysicsBodyType.Click);
    return d;
  }

  // A dragon as its prefab holds it: a draggable character with its behaviour model and decisions, body and
  // wing animations, eyes, emotions, and the verlet controllers of its head.
  private static Dragon MakeDragon(Vector3 position)
  {
    // Assigned inside the BuildScene callback and read after the steps below, so callers get the
    // Dragon component once the scene has been built.
    Dragon dragon = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject go = Child(null, "Dragon", position);
      Draggable(go, typeof(DragonBehaviourModel));
      go.AddComponent<DragonBehaviourDecision>();
      DragonAnimator animator = go.AddComponent<DragonAnimator>();
      Set(animator, "m_Animator", go.AddComponent<Animator>());
      Set(animator, "m_AltAnimation", Child(go, "Wings", Vector3.zero).AddComponent<Animation>());
      Set(go.AddComponent<CharacterEyes>(), "m_EyesAnimator", Child(go, "Eyes", Vector3.zero).AddComponent<Animator>());
      go.AddComponent<CharacterEmotions>();
      dragon = go.AddComponent<Dragon>();
      Set(dragon, "m_AnimationController", Child(go, "HeadIdle", Vector3.zero).AddComponent<VerletController>());
      DragonEars ears = Child(go, "Ears", Vector3.zero).AddComponent<DragonEars>();
      Set(ears, "m_Animation", ears.gameObject.AddComponent<Animation>());
      Set(dragon, "m_Ears", ears);
      Set(dragon, "m_Hairs", Child(go, "Hairs", Vector3.zero).AddComponent<Animation>());
      // Head and HeadAtom share the local point (0, 2, 0), so the drag controller's atom starts
      // where the grabbed head body is; the pull test reads Head's world position to touch it.
      GameObject head = Child(go, "Head", new Vector3(0, 2, 0));
      VerletController drag = Child(go, "HeadDrag", Vector3.zero).AddComponent<VerletController>();
      Set(drag, "m_A", Child(go, "HeadAtom", new Vector3(0, 2, 0)).AddComponent<VerletAtom>());
      Set(dragon, "m_DragController", drag);
      // The head's circle is the dragon's drag body, and the grip on the same object links that
      // dragon to the HeadDrag controller, so touching the head pulls the head rather than the
      // whole dragon.
      Set(dragon, "m_DragBody", head.AddComponent<PhysicsSingleCircle>());
      DragonVerletInteractableObject grip = head.AddComponent<DragonVerletInteractableObject>();
      Set(grip, "m_Dragon", dragon);
      Set(grip, "m_Controller", drag);
      GameObject saddle = Child(go, "Saddle", new Vector3(0, 0.5f, 0));
      DragonCharacterSH seat = saddle.AddComponent<DragonCharacterSH>();
      DataSnapperHolderAnimation data = ScriptableObject.CreateInstance<DataSnapperHolderAnimation>();
      // The only snap name is Rider, which is the name the saddle test gives the object it drops
      // on the saddle.
      data.m_SnapNames.Add("Rider");
      seat.SetParameters(data);
      // A single seat transform; a rider that snaps is expected to end up parented to Saddle/Seat.
      seat.SetSnapTransforms(new List<Transform> { Child(saddle, "Seat", Vector3.zero).transform });
      // The holder body sits at the saddle, 0.5 above the dragon's origin, which is the point the
      // saddle test drags the rider to.
      Body(saddle, "Holder", PhysicsBodyType.SnapperHolder);
    });
    // Two frames let the new components start before the caller queries models or sends input.
    EngineLoop.Step(2);
    return dragon;
  }

  private static T Decision<T>(Component c) where T : DecisionTypeBase
  {
    // Goes through the BehaviourDecisionBase on the same object, which for a dragon is the
    // DragonBehaviourDecision added in MakeDragon.
    return c.GetComponent<BehaviourDecisionBase>().Get<T>();
  }

  [Fact]
  public void ADragonLeftOnGoldSandFallsAsleepAndBlinksInItsSleep()
  {
    Boot(goldSand: true);
    Dragon dragon = MakeDragon(new Vector3(0, 1, 0));
    DragonBehaviourModel model = dragon.GetComponent<DragonBehaviourModel>();
    CharacterEyes eyes = dragon.GetComponent<CharacterEyes>();
    // Puts the dragon into the same placement it takes after being let go, so it starts by falling
    // under gravity from y = 1.
    model.CreatePlacementModel("PostDrag", string.Empty);
    Assert.IsType<DragonGravityPlacementModel>(model.GetCurModel());
    // 1.5 s is enough to fall to the ground and switch to the ground idle model.
    EngineLoop.StepSeconds(1.5f);

    // On gold sand it lies down watching, and after two seconds falls asleep: eyes shut, no eating or drinking.
    Assert.IsType<DragonGroundIdleStandingPlacementModel>(model.GetCurModel());
    Assert.True(dragon.GetComponent<Animator>().GetBool("Lay"));
    // Just after landing the eat decision is still off; 2.2 s more passes the two-second delay the
    // comment above gives for sleep.
    Assert.False(Decision<EatDecisionType>(dragon).IsOn());
    EngineLoop.StepSeconds(2.2f);
    Assert.True(Decision<EatDecisionType>(dragon).IsOn());
    Assert.True(Decision<DrinkDecisionType>(dragon).IsOn());
    Assert.Equal(CharacterEyesState.Mode1, Get<CharacterEyesState>(eyes, "m_State"));
    // Another 5.2 s moves the eye state from Mode1 on to Mode5 while the dragon stays asleep.
    EngineLoop.StepSeconds(5.2f);
    Assert.Equal(CharacterEyesState.Mode5, Get<CharacterEyesState>(eyes, "m_State"));
    NoErrors();
  }

  [Fact]
  public void ADraggedDragonIsCarriedThenFallsToTheGroundOrHoversWhenFlying()
  {
    Boot();
    Dragon dragon = MakeDragon(new Vector3(0, 1, 0));
    DragonBehaviourModel model = dragon.GetComponent<DragonBehaviourModel>();
    Animator animator = dragon.GetComponent<Animator>();

    // The touch lands on the dragon's origin, where its Click body is, so the press grabs the
    // dragon.
    EngineLoop.TouchDown(0, Screen(new Vector3(0, 1, 0)));
    EngineLoop.Step();
    EngineLoop.TouchMove(0, Screen(new Vector3(3, 2, 0)));
    // Three frames of movement are enough for the model to switch from waiting to input dragging.
    EngineLoop.Step(3);
    Assert.IsType<InputCharacterDraggingPlacementModel>(model.GetCurModel());
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    Assert.IsType<DragonGravityPlacementModel>(model.GetCurModel());
    EngineLoop.StepSeconds(1.5f);
    Assert.IsType<DragonGroundIdleStandingPlacementModel>(model.GetCurModel());
    // The precision argument rounds both values to one decimal, so a resting height such as -2.46
    // still matches -2.5.
    Assert.Equal(-2.5f, dragon.transform.position.y, 1);
    Assert.False(animator.GetBool("Fly"));
    // Without gold sand the dragon stays standing even after 2.5 s more, unlike the first test.
    EngineLoop.StepSeconds(2.5f);
    Assert.False(animator.GetBool("Lay"));

    // Flying (as a saddle makes it), it is let go where it is and keeps flying there.
    Decision<FlyDecisionType>(dragon).SetOn(true);
    // The Drag helper moves for 20 frames and releases at once, so the flying dragon is let go
    // near (-3, 2).
    Drag(dragon.transform.position + Vector3.up * 0.2f, new Vector3(-3, 2, 0));
    EngineLoop.StepSeconds(2f);
    Assert.IsType<DragonIdleStandingPlacementModel>(model.GetCurModel());
    // The height range brackets the release height of 2, showing it hovered rather than fell to
    // -2.5.
    Assert.InRange(dragon.transform.position.y, 1.5f, 3f);
    Assert.True(animator.GetBool("Fly"));
    NoErrors();
  }

  // Something to drop: a draggable object with a click body and a body that meets the static interactions it is let go on.
  private static DynamicObject MakeDroppable(string name, Vector3 position, string tag, Action<GameObject> more = null, Type model = null)
  {
    DynamicObject d = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject go = Child(null, name, position);
      go.tag = tag;
      // A null model means the standard dynamic behaviour, so only the parrot test changes how a
      // dropped object behaves.
      d = Draggable(go, model ?? typeof(StandardDynamicBehaviourModel));
      // This StaticInteraction body is what lets a mouth, nest or holder notice the object when it
      // is released over them.
      Body(go, "Body", PhysicsBodyType.StaticInteraction);
      // The optional callback runs inside the same BuildScene, so extra parts exist before the
      // first frame.
      if (more != null)
        more(go);
    });
    return d;
  }

  [Fact]
  public void AFairyEatsFoodDroppedOnHerAndLetsFoodSheDoesNotEatFall()
  {
    Boot();
    CharacterEmotions fairy = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject go = Child(null, "Fairy", new Vector3(2, 1, 0));
      // The fairy has no DynamicObject or click body, so she cannot be dragged; her Mouth body at
      // (2, 1) is the drop target.
      go.AddComponent<ObjectBase>();
      go.AddComponent<CharacterBase>();
      go.AddComponent<MouthFeja>();
      fairy = go.AddComponent<CharacterEmotions>();
      Body(go, "Mouth", PhysicsBodyType.StaticInteraction);
    });
    DynamicObject apple = MakeDroppable("Apple", new Vector3(-2, 1, 0), "Food", go => go.AddComponent<FoodColor>());
    // The bone is tagged Food but its FoodColor says it cannot be eaten, so it tests the colour
    // check, not the tag.
    DynamicObject bone = MakeDroppable("Bone", new Vector3(-4, 1, 0), "Food", go => go.AddComponent<FoodColor>().m_CanBeEaten = false);
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(2, 1, 0));
    // Right after release the apple is already in the move-shrink-destroy placement; the following
    // second finishes it.
    Assert.IsType<StandardMoveShrinkDestroyPlacementModel>(apple.GetComponent<BehaviourModelBase>().GetCurModel());
    EngineLoop.StepSeconds(1f);
    // Unity's == reports a destroyed object as null, which is how eaten food is detected here and
    // in the mouth theory.
    Assert.True(apple == null);
    Assert.Equal(ExpressionType.Smile, Get<ExpressionType>(fairy, "m_CurrentExpression"));

    Drag(new Vector3(-4, 1, 0), new Vector3(2, 1, 0));
    EngineLoop.StepSeconds(1f);
    Assert.IsType<StandardIdlePlacementModel>(bone.GetComponent<BehaviourModelBase>().GetCurModel());
    // Not eaten, the bone falls past the fairy to the ground below -2.
    Assert.True(bone.transform.position.y < -2f);
    NoErrors();
  }

  // A hen with her hatcher, and an egg that holds the creature it hatches into.
  private static HatchingHen MakeHenAndEgg(out DynamicObject egg)
  {
    HatchingHen hen = null;
    GameObject chick = null;
    EngineLoop.BuildScene(() =>
    {
      // The parent is made inactive, so the chick under it stays a dormant template that the egg's
      // creator copies from.
      GameObject prefabs = Child(null, "Prefabs", Vector3.zero);
      prefabs.SetActive(false);
      chick = Child(prefabs, "EggChick", Vector3.zero);
      Draggable(chick, typeof(StandardDynamicBehaviourModel));
      chick.AddComponent<Animator>();
      chick.AddComponent<EggCreature>();

      // The hen stands at (3, 0); the egg is carried there, and the hatched creature is expected
      // back at x = 3.
      GameObject go = Child(null, "Hen", new Vector3(3, 0, 0));
      go.AddComponent<Animator>();
      hen = go.AddComponent<HatchingHen>();
      go.AddComponent<HatchEmotions>();
      Child(go, "RollStart", Vector3.zero);
      Child(go, "RollEnd", Vector3.zero);
      GameObject hatcher = Child(go, "Hatcher", new Vector3(0, 0.5f, 0));
      hatcher.AddComponent<Animator>();
      // The hatcher is told its hen, since the hen and the hatcher run separate animators.
      Set(hatcher.AddComponent<HenHatcher>(), "m_Hen", hen);
      // Over is a dynamic body and Nest a static one on the hen; the egg brings its own Over body
      // as well.
      Body(go, "Over", PhysicsBodyType.DynamicInteraction);
      Body(go, "Nest", PhysicsBodyType.StaticInteraction);
    });
    egg = MakeDroppable("Egg", new Vector3(-2, 1, 0), "HatchableEgg", go =>
    {
      // The only creature the egg can hatch into is the inactive chick template, so exactly one
      // EggCreature should appear.
      Set(go.AddComponent<EggInstanceCreator>(), "m_PossibleObjectsToCreate", new List<GameObject> { chick });
      Body(go, "Over", PhysicsBodyType.DynamicInteraction);
    });
    EngineLoop.Step(2);
    return hen;
  }

  [Fact]
  public void AHenHatchesAnEggLaidOnHerIntoAnEggCreature()
  {
    Boot();
    DynamicObject egg;
    HatchingHen hen = MakeHenAndEgg(out egg);
    Animator henAnimator = hen.GetComponent<Animator>();
    Animator hatcher = hen.transform.Find("Hatcher").GetComponent<Animator>();

    EngineLoop.TouchDown(0, Screen(new Vector3(-2, 1, 0)));
    EngineLoop.Step();
    // Moving the egg onto the hen while still held, then waiting 1 s, is what sets EggOverHen
    // before any release.
    EngineLoop.TouchMove(0, Screen(new Vector3(3, 0, 0)));
    EngineLoop.StepSeconds(1f);
    Assert.True(henAnimator.GetBool("EggOverHen"));
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    Assert.True(henAnimator.GetBool("Hatch"));
    // On release the egg is reparented under the hatcher, which is how the test sees that the hen
    // took it.
    Assert.Equal(hatcher.transform, egg.transform.parent);

    EngineLoop.StepSeconds(1f);

    // The hen's controller leaves its hatching state, and the hatcher's roll clip calls its hatch event.
    new HenHatchBehavior().OnStateExit(henAnimator, henAnimator.GetCurrentAnimatorStateInfo(0), 0);
    Assert.False(henAnimator.GetBool("EggOverHen"));
    Assert.True(hatcher.GetBool("Move1"));
    // SendMessage calls HatchEgg on the hatcher object's components, the same call an animation
    // event would make.
    hatcher.SendMessage("HatchEgg");
    EngineLoop.StepSeconds(2f);

    Assert.True(egg == null);
    EggCreature[] chicks = UnityEngine.Object.FindObjectsOfType<EggCreature>();
    Assert.Single(chicks);
    // x matches the hen's 3 to one decimal, and y below -2 means the creature dropped to the
    // ground.
    Assert.Equal(3f, chicks[0].transform.position.x, 1);
    Assert.True(chicks[0].transform.position.y < -2f);
    // Vector3 equality compares the whole scale, so the creature is expected at exactly the shrink
    // factor.
    Assert.Equal(PlacementModelBase.ShrinkMul, chicks[0].transform.localScale);
    NoErrors();
  }

  [Fact]
  public void ACharacterHiddenInABushComesOutWhenTheBushIsTapped()
  {
    Boot();
    HiddenCharacterBush bush = null;
    Animator elf = null;
    Transform spot = null;
    PhysicsBody elfClick = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject go = Child(null, "Bush", new Vector3(-3, 0, 0));
      Body(go, "Click", PhysicsBodyType.Click);
      OptiTwoStateAnimationController leaves = go.AddComponent<OptiTwoStateAnimationController>();
      Animation clip = go.AddComponent<Animation>();
      // The clip lasts 0.5 s, the same length as each wait after a tap below.
      clip.clip = new AnimationClip { name = "BushOpen", m_Length = 0.5f };
      Set(leaves, "m_Animation", clip);
      GameObject holder = Child(go, "Hideout", Vector3.zero);
      HiddenBushSnapperHolderAnimation hideout = holder.AddComponent<HiddenBushSnapperHolderAnimation>();
      DataSnapperHolderAnimation data = ScriptableObject.CreateInstance<DataSnapperHolderAnimation>();
      // HideBush is the animator bool the hidden character holds while snapped into this holder,
      // checked at the first assert.
      data.m_StateName = new[] { "HideBush" };
      hideout.SetParameters(data);
      spot = Child(holder, "Spot", Vector3.zero).transform;
      Set(hideout, "m_SnapTransforms", new List<Transform> { spot });

      // The character hidden in it, with a click body open only while it stands out.
      GameObject character = Child(spot.gameObject, "Elf", Vector3.zero);
      character.AddComponent<ObjectBase>();
      character.AddComponent<Snapper>();
      character.AddComponent<CharacterBase>();
      elf = character.AddComponent<Animator>();
      Set(character.AddComponent<CharacterAnimator>(), "m_Animator", elf);
      elfClick = Body(character, "Click", PhysicsBodyType.Click);
      // The elf's click body sits 5 above it, so a tap at the bush's own position (-3, 0) hits the
      // bush's Click body and not the elf's.
      elfClick.transform.localPosition = new Vector3(0, 5, 0);

      bush = go.AddComponent<HiddenCharacterBush>();
      Set(bush, "m_Animation", leaves);
      Set(bush, "m_OnSound", new SoundType(CastleSounds.CurtainsOpen));
      Set(bush, "m_OffSound", new SoundType(CastleSounds.CurtainsClose));
      // Bodies listed here are enabled only while the bush is open; the asserts check elfClick
      // flips with each tap.
      Set(bush, "m_OnBodies", new[] { elfClick });
      Set(bush, "m_CharacterSnapper", hideout);
    });
    EngineLoop.Step(2);
    Assert.True(elf.GetBool("HideBush"));
    // While hidden the spot is squashed to 0.9 in y; opening restores Vector3.one.
    Assert.Equal(new Vector3(1, 0.9f, 1), spot.localScale);
    Assert.False(elfClick.IsEnabled());

    Tap(new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(0.5f);
    Assert.True(bush.IsOn());
    Assert.False(elf.GetBool("HideBush"));
    Assert.Equal(Vector3.one, spot.localScale);
    Assert.True(elfClick.IsEnabled());

    // A second tap on the open bush closes it and puts every checked value back as it was after
    // building.
    Tap(new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(0.5f);
    Assert.True(elf.GetBool("HideBush"));
    Assert.Equal(new Vector3(1, 0.9f, 1), spot.localScale);
    Assert.False(elfClick.IsEnabled());
    NoErrors();
  }

  // Which mouth takes what: a plain mouth only food whose colour can be eaten, an animal's any food and hay,
  // a fairy's only what is tagged as food.
  [Theory]
  [InlineData(typeof(MouthEater), "Apple", "Untagged", true, true, true)]
  [InlineData(typeof(MouthEater), "Apple", "Untagged", true, false, false)]
  [InlineData(typeof(MouthEater), "MountHay", "Untagged", false, false, false)]
  [InlineData(typeof(AnimalMouthEater), "Bone", "Untagged", true, false, true)]
  [InlineData(typeof(AnimalMouthEater), "MountHay", "Untagged", false, false, true)]
  [InlineData(typeof(AnimalMouthEater), "Stone", "Untagged", false, false, false)]
  [InlineData(typeof(MouthFeja), "Apple", "Untagged", true, true, false)]
  public void AMouthEatsOnlyTheFoodItTakes(Type mouth, string name, string tag, bool colour, bool edible, bool eaten)
  {
    Boot();
    EngineLoop.BuildScene(() =>
    {
      GameObject go = Child(null, "Creature", new Vector3(2, 1, 0));
      go.AddComponent<ObjectBase>();
      go.AddComponent<CharacterBase>();
      // The mouth type comes from the row; no DynamicObject is added, so the creature stays put
      // while food is dropped on its Mouth body at (2, 1).
      go.AddComponent(mouth);
      Body(go, "Mouth", PhysicsBodyType.StaticInteraction);
    });
    DynamicObject food = MakeDroppable(name, new Vector3(-2, 1, 0), tag, go =>
    {
      // When colour is false no FoodColor is added, so the edible column has no effect on that
      // row.
      if (colour)
        go.AddComponent<FoodColor>().m_CanBeEaten = edible;
    });
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(2, 1, 0));
    EngineLoop.StepSeconds(1f);
    // Eaten food is destroyed within the second, so food == null is compared straight with the
    // expected outcome.
    Assert.Equal(eaten, food == null);
    NoErrors();
  }

  [Fact]
  public void AHenTakesOneEggAtATimeAndFinishesHatchingWhenTheGameSaves()
  {
    Boot();
    DynamicObject egg;
    HatchingHen hen = MakeHenAndEgg(out egg);
    Animator henAnimator = hen.GetComponent<Animator>();
    // The stone is untagged and has no Over body, unlike an egg.
    DynamicObject stone = MakeDroppable("Stone", new Vector3(-5, 1, 0), "Untagged");
    EngineLoop.Step(2);

    // An egg carried over her and away again leaves her as she was; something that is no egg does not count.
    EngineLoop.TouchDown(0, Screen(new Vector3(-2, 1, 0)));
    EngineLoop.Step();
    EngineLoop.TouchMove(0, Screen(new Vector3(3, 0, 0)));
    EngineLoop.StepSeconds(1f);
    Assert.True(henAnimator.GetBool("EggOverHen"));
    // Carrying the egg back off the hen before release must clear EggOverHen again.
    EngineLoop.TouchMove(0, Screen(new Vector3(-2, 1, 0)));
    EngineLoop.StepSeconds(1f);
    Assert.False(henAnimator.GetBool("EggOverHen"));
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1f);
    // Released on the hen, the stone is not taken: Hatch stays false and it falls to the ground.
    Drag(new Vector3(-5, 1, 0), new Vector3(3, 0, 0));
    EngineLoop.StepSeconds(1f);
    Assert.False(henAnimator.GetBool("Hatch"));
    Assert.True(stone.transform.position.y < -2f);

    // While she hatches one egg a second is not taken.
    Drag(egg.transform.position, new Vector3(3, 0, 0));
    Assert.True(henAnimator.GetBool("Hatch"));
    // The second egg has the HatchableEgg tag and an Over body but no creator, and the hen is
    // already hatching.
    DynamicObject second = MakeDroppable("Egg", new Vector3(-2, 1, 0), "HatchableEgg", go =>
      Body(go, "Over", PhysicsBodyType.DynamicInteraction));
    EngineLoop.Step(2);
    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0, 0));
    EngineLoop.StepSeconds(1f);
    // The second egg is not reparented under the hatcher, so the hen holds one egg at a time.
    Assert.NotEqual(hen.transform.Find("Hatcher"), second.transform.parent);

    // Saving the game lets the creature out at once, standing on the ground.
    hen.PreSave();
    EngineLoop.Step();
    Assert.True(egg == null);
    EggCreature chick = UnityEngine.Object.FindObjectOfType<EggCreature>();
    Assert.IsType<StandardIdlePlacementModel>(chick.GetComponent<BehaviourModelBase>().GetCurModel());
    Assert.True(chick.transform.position.y < -2f);
    NoErrors();
  }

  [Fact]
  public void ADragonWokenByPullingItsHeadFallsAsleepAgainOnlyAfterItIsLetGo()
  {
    Boot(goldSand: true);
    Dragon dragon = MakeDragon(new Vector3(0, 1, 0));
    dragon.GetComponent<DragonBehaviourModel>().CreatePlacementModel("PostDrag", string.Empty);
    // Four seconds covers the 1.5 s fall plus the two-second delay, so the dragon is asleep before
    // the pull.
    EngineLoop.StepSeconds(4f);
    CharacterEyes eyes = dragon.GetComponent<CharacterEyes>();
    Assert.True(Decision<EatDecisionType>(dragon).IsOn());
    // Read after landing, so this is the head's current world position, not the (0, 3) it was
    // built at.
    Vector3 head = dragon.transform.Find("Head").position;

    EngineLoop.TouchDown(0, Screen(head));
    EngineLoop.Step();
    // Sixty moves of 0.05 s hold the head 0.5 to the right for 3 s, with y switching between +0
    // and +0.1 on even and odd frames.
    for (int i = 0; i < 60; i++)
    {
      EngineLoop.TouchMove(0, Screen(head + new Vector3(0.5f, i % 2 * 0.1f, 0)));
      EngineLoop.StepSeconds(0.05f);
    }
    // While the head is being pulled the dragon gets a VibrateEntity, and release removes it.
    Assert.NotNull(dragon.GetComponent<VibrateEntity>());
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    Assert.Null(dragon.GetComponent<VibrateEntity>());
    Assert.False(Decision<EatDecisionType>(dragon).IsOn());
    Assert.Equal(CharacterEyesState.None, Get<CharacterEyesState>(eyes, "m_State"));
    // 1.5 s after release it is still awake; 1 s more, 2.5 s in all, it is asleep again with eyes
    // back in Mode1.
    EngineLoop.StepSeconds(1.5f);
    Assert.False(Decision<EatDecisionType>(dragon).IsOn());
    EngineLoop.StepSeconds(1f);
    Assert.True(Decision<EatDecisionType>(dragon).IsOn());
    Assert.Equal(CharacterEyesState.Mode1, Get<CharacterEyesState>(eyes, "m_State"));
    NoErrors();
  }

  [Fact]
  public void ADragonTakesOffWithARiderInTheSaddleAndLandsWhenTheRiderGetsOff()
  {
    Boot();
    Dragon dragon = MakeDragon(new Vector3(0, 1, 0));
    DragonBehaviourModel model = dragon.GetComponent<DragonBehaviourModel>();
    model.CreatePlacementModel("PostDrag", string.Empty);
    EngineLoop.StepSeconds(1.5f);
    // Named Rider so its name matches the saddle's snap name; the Seat body is its snapper.
    DynamicObject rider = MakeDroppable("Rider", new Vector3(-4, 1, 0), "Untagged", go =>
    {
      go.AddComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
      go.AddComponent<CharacterBase>();
      Body(go, "Seat", PhysicsBodyType.Snapper);
    });
    EngineLoop.Step(2);

    // Dropped on the saddle's holder body; 3 s covers the snap, take-off and the switch to idle
    // standing.
    Drag(new Vector3(-4, 1, 0), dragon.transform.Find("Saddle").position);
    EngineLoop.StepSeconds(3f);
    Assert.Equal(dragon.transform.Find("Saddle/Seat"), rider.transform.parent);
    Assert.True(Decision<FlyDecisionType>(dragon).IsOn());
    Assert.IsType<DragonIdleStandingPlacementModel>(model.GetCurModel());
    Assert.True(dragon.GetComponent<Animator>().GetBool("Fly"));

    // Dragging the rider from its seat back to (-4, 1) unseats it, and 3 s lets the dragon fly
    // down to the ground.
    Drag(rider.transform.position, new Vector3(-4, 1, 0));
    EngineLoop.StepSeconds(3f);
    Assert.False(Decision<FlyDecisionType>(dragon).IsOn());
    Assert.IsType<DragonGroundIdleStandingPlacementModel>(model.GetCurModel());
    Assert.False(dragon.GetComponent<Animator>().GetBool("Fly"));
    NoErrors();
  }

  // A bat that can be dragged, as its prefab holds it.
  private static void BatParts(GameObject go)
  {
    // Each bat gets a Snapper with default data and a Hang snapper body; it is used for both the
    // prefab and the dropped bat.
    go.AddComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    Body(go, "Hang", PhysicsBodyType.Snapper);
  }

  [Fact]
  public void ABatHiddenInItsHoleIsFoundWhereItsEyesShineAndFliesOutUnderTheFinger()
  {
    Boot();
    HidingBat dark = null;
    Animator eye = null;
    PhysicsSingleCircle glint = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject prefabs = Child(null, "Prefabs", Vector3.zero);
      prefabs.SetActive(false);
      GameObject prefab = Child(prefabs, "Bat", Vector3.zero);
      Draggable(prefab, typeof(StandardDynamicBehaviourModel));
      BatParts(prefab);

      // The hole at (4, 1) holds only objects named Bat, matching the droppable created below.
      GameObject hole = Child(null, "Hole", new Vector3(4, 1, 0));
      hole.AddComponent<StaticObject>();
      HidingBatHole holder = hole.AddComponent<HidingBatHole>();
      DataSnapperHolder data = ScriptableObject.CreateInstance<DataSnapperHolder>();
      data.m_SnapNames.Add("Bat");
      holder.SetParameters(data);
      holder.SetSnapTransforms(new List<Transform> { Child(hole, "Spot", Vector3.zero).transform });
      Body(hole, "Holder", PhysicsBodyType.SnapperHolder);

      // Dark sits 2 above the hole, at world (4, 3), so taps at (4.3, 3) are 0.3 from the glint's
      // centre.
      GameObject inside = Child(hole, "Dark", new Vector3(0, 2, 0));
      dark = inside.AddComponent<HidingBat>();
      eye = Child(inside, "Eyes", Vector3.zero).AddComponent<Animator>();
      glint = Body(inside, "Glint", PhysicsBodyType.Click);
      // With radius zero the glint cannot be tapped, so the first tap at (4.3, 3) finds nothing
      // until the eyes shine.
      glint.SetRadius(0f);
      Set(dark, "m_Nisos", new[] { eye.gameObject });
      Set(dark, "m_Collider", new[] { glint });
      // This size is the radius the glint takes once the eyes shine, as asserted after 2.4 s; 0.6
      // covers the 0.3 offset of the tap.
      Set(dark, "m_ColliderSize", 0.6f);
      Set(holder, "m_BatHide", dark);
      HidingBatInstantiator finder = inside.AddComponent<HidingBatInstantiator>();
      Set(finder, "m_Bat", dark);
      Set(finder, "m_PossibleObjectsToCreate", new List<GameObject> { prefab });
    });
    MakeDroppable("Bat", new Vector3(-2, 1, 0), "Untagged", BatParts);
    EngineLoop.Step(2);

    // A bat put into the hole hides there; after a while its eyes shine in the dark and it can be found there.
    Drag(new Vector3(-2, 1, 0), new Vector3(4, 1, 0));
    EngineLoop.StepSeconds(1f);
    Assert.True(dark.HasBat());
    Assert.Equal(0f, glint.GetRadius());
    Tap(new Vector3(4.3f, 3, 0));
    Assert.True(dark.HasBat());
    // After 2.4 s the eye animator gets StartBlink and the glint grows to 0.6.
    EngineLoop.StepSeconds(2.4f);
    Assert.True(eye.GetBool("StartBlink"));
    Assert.Equal(0.6f, glint.GetRadius());

    // Pressing on the shining glint empties the hole and makes a new bat from the prefab that is
    // already being dragged.
    EngineLoop.TouchDown(0, Screen(new Vector3(4.3f, 3, 0)));
    EngineLoop.Step();
    Assert.False(dark.HasBat());
    // Looks up objects whose name starts with the Bat% prefix; the dropped droppable is named
    // plain Bat, so only the spawned one matches.
    DynamicObject found = Array.Find(UnityEngine.Object.FindObjectsOfType<DynamicObject>(), d => d.name.StartsWith("Bat%"));
    Assert.IsType<StandardDraggingPlacementModel>(found.GetComponent<BehaviourModelBase>().GetCurModel());
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(2f);
    Assert.True(found.transform.position.y < -2f);
    // A second tap once the hole is empty spawns nothing, so exactly one spawned bat remains.
    Tap(new Vector3(4.3f, 3, 0));
    Assert.Single(Array.FindAll(UnityEngine.Object.FindObjectsOfType<DynamicObject>(), d => d.name.StartsWith("Bat%")));
    NoErrors();
  }

  [Fact]
  public void AParrotLetGoHighFliesSlowlyDownAndOneLetGoLowJustLands()
  {
    Boot();
    PrimitiveCharacterAnimator animator = null;
    // The parrot starts at y = -2 and uses PapugaBehaviourModel, passed as MakeDroppable's last
    // argument.
    DynamicObject parrot = MakeDroppable("Parrot", new Vector3(0, -2, 0), "Untagged", go =>
    {
      go.AddComponent<PrimitiveCharacterBehaviourDecision>();
      go.AddComponent<CharacterBase>();
      Animation clips = go.AddComponent<Animation>();
      // Two one-second clips: Idle is the normal one, and Skrydis is what a high release switches
      // to.
      clips.m_Animations = new[] { new AnimationClip { name = "Idle", m_Length = 1f }, new AnimationClip { name = "Skrydis", m_Length = 1f } };
      animator = go.AddComponent<PrimitiveCharacterAnimator>();
      Set(animator, "m_Animation", clips);
      Set(animator, "m_NormalAnimation", "Idle");
      Set(animator, "m_Animator", go.AddComponent<Animator>());
    }, typeof(PapugaBehaviourModel));
    EngineLoop.Step(2);
    BehaviourModelBase model = parrot.GetComponent<BehaviourModelBase>();

    // Released at y = 3, well above the ground, so the parrot takes the Papuga gravity model and
    // plays Skrydis at once.
    Drag(new Vector3(0, -2, 0), new Vector3(2, 3, 0));
    Assert.IsType<PapugaGravityPlacementModel>(model.GetCurModel());
    Assert.Equal("Skrydis", Get<string>(animator, "m_LastAnimationName"));
    EngineLoop.StepSeconds(1f);
    // One second later it is still above -1, a slow descent compared with a plain fall from 3.
    Assert.True(parrot.transform.position.y > -1f);
    EngineLoop.StepSeconds(3f);
    Assert.IsType<StandardIdlePlacementModel>(model.GetCurModel());
    Assert.Equal("Idle", Get<string>(animator, "m_LastAnimationName"));
    // After 3 s more it is idle on Idle and rests at -2.5 to one decimal.
    Assert.Equal(-2.5f, parrot.transform.position.y, 1);

    // Moved 1 sideways at ground height, it never switches to Skrydis and is standing idle again
    // after a second.
    Drag(parrot.transform.position, parrot.transform.position + new Vector3(1, 0, 0));
    Assert.Equal("Idle", Get<string>(animator, "m_LastAnimationName"));
    EngineLoop.StepSeconds(1f);
    Assert.IsType<StandardIdlePlacementModel>(model.GetCurModel());
    NoErrors();
  }
}
