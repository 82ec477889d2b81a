/*
 * Tests characters on top of the shared game test base. Helpers build characters inactive with the
 * parts that their behaviour, looks and rig need, add triggers at rig paths and wearable mounts,
 * and only then activate them and step the engine. The tests drag characters between the selection
 * bar and the world, and check idle animation and mouth emotions. They put on and take off hats,
 * necklaces, clothes, glasses, shoes and hand-held mounts, and check left-hand mirroring and
 * passing to the other hand. They also check a dance index, the dress restored after a restart,
 * what a trigger accepts, and the bar closing when left alone. Princess, with its clothes manager,
 * is shared by most of the tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class CharactersTests : GameTestBase
{
  // A child as a scene holds it, kept inactive while built: the parts its behaviour and looks ask for.
  private static CharacterInGUI Kid(Vector3 position, string name = "Kid%01")
  {
    // The generic builder leaves the parameters to its caller; this overload gives them a plain
    // DataCharacterBase.
    CharacterInGUI kid = Kid<CharacterInGUI>(position, name);
    kid.SetParameters(ScriptableObject.CreateInstance<DataCharacterBase>());
    return kid;
  }

  private static T Kid<T>(Vector3 position, string name) where T : CharacterBase
  {
    // Callers add their own parts to the object, then switch it on with SetActive(true) and step.
    GameObject go = Inactive(name, position);
    go.AddComponent<ObjectBottom>();
    go.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    go.AddComponent<DynamicPosition>();
    go.AddComponent<CharacterBehaviourModel>();
    go.AddComponent<CharacterBehaviourDecision>();
    Set(go.AddComponent<ObjectDragger>(), "m_SelectionWidth", 1.5f);
    Animator animator = go.AddComponent<Animator>();
    // The CharacterAnimator is pointed at the Animator added on the same object.
    Set(go.AddComponent<CharacterAnimator>(), "m_Animator", animator);
    T kid = go.AddComponent<T>();
    // The circle body goes on a Body child, which is made after the character component T.
    Make("Body", Vector3.zero, go.transform).AddComponent<PhysicsSingleCircle>();
    return kid;
  }

  // The selection bar of the boot scene, with the world's tops.
  private static CharacterSelection Bar()
  {
    // The world's TopsManager is made first; the bar itself is the singleton that the boot scene
    // already holds.
    new GameObject("Tops").AddComponent<TopsManager>();
    return CharacterSelection.Instance;
  }

  // Out of the open bar it grows to its size, joins the game's characters and stands on the ground; dragged
  // back over the bar it goes back into the bar's row.
  [Fact]
  public void ACharacterIsDraggedOutOfTheSelectionBarIntoTheWorldAndBack()
  {
    Transform ground = Boot();
    CharacterSelection bar = Bar();
    CharacterInGUI kid = Kid(new Vector3(0, 0, 0));
    // The kid has a GUI width of 1 and a bottom width of 2; with these it is expected at a scale
    // of 0.5 in the bar and 1 in the world.
    kid.Parameters().m_WidthInGUI = 1f;
    Set(kid.GetComponent<ObjectBottom>(), "m_Width", 2f);
    kid.gameObject.SetActive(true);
    EngineLoop.Step(2);
    // The kid is activated and stepped before the bar's state lists it by its object name; only
    // then is the panel opened.
    bar.ApplyState(new CharacterSelectionMicroSaveData { Characters = new List<string> { "Kid%01" } });
    bar.TogglePanel();
    EngineLoop.StepSeconds(1);
    InGameCharactersRegistrator inGame = RegisterManager.Instance.GetComponent<InGameCharactersRegistrator>();
    Assert.Equal("Selector", Model(kid));
    Assert.Same(bar.transform, kid.transform.parent);
    Assert.Equal(0.5f, kid.transform.localScale.x, 3);

    // Dropped at (2, -2), the kid is expected to leave the bar's list, register under the same
    // key, switch to IdleGround, and go under the ground at full scale.
    Drag(kid.transform.position, new Vector3(2, -2, 0));
    EngineLoop.StepSeconds(1);
    Assert.False(kid.IsInGui());
    Assert.Empty(bar.GetCharacters());
    Assert.Same(kid, inGame.GetObjectByKey("Kid%01"));
    Assert.Equal("IdleGround", Model(kid));
    Assert.Same(ground, kid.transform.parent);
    Assert.Equal(Vector3.one, kid.transform.localScale);

    // Dropped at (-2, -5), over the open bar, it is expected back in the bar: unregistered, with
    // the Selector model, the bar as parent and half scale again.
    Drag(kid.transform.position, new Vector3(-2, -5, 0));
    EngineLoop.StepSeconds(1);
    Assert.True(kid.IsInGui());
    Assert.Equal(new[] { kid }, bar.GetCharacters());
    Assert.Null(inGame.GetObjectByKey("Kid%01"));
    Assert.Equal("Selector", Model(kid));
    Assert.Same(bar.transform, kid.transform.parent);
    Assert.Equal(0.5f, kid.transform.localScale.x, 3);
    NoErrors();
  }

  private static Sprite Picture(string name)
  {
    // A 4 by 4 sprite; only its name is read by these tests.
    Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
    sprite.name = name;
    return sprite;
  }

  // Mouths for each expression, with a sprite named after it, on a mouth the emotions show.
  private static CharacterEmotions Face(CharacterBase kid)
  {
    // One sprite is made per ExpressionType name, in the enum's order, so each expression's mouth
    // sprite carries that expression's name and Mouth can read it back.
    kid.Parameters().m_MouthSprites = System.Array.ConvertAll(System.Enum.GetNames(typeof(ExpressionType)), Picture);
    CharacterEmotions emotions = kid.gameObject.AddComponent<CharacterEmotions>();
    // The mouth sits 0.5 above the character's origin and has its own SpriteRenderer for the
    // emotions to set.
    GameObject mouth = Make("Mouth", new Vector3(0, 0.5f, 0), kid.transform);
    mouth.AddComponent<SpriteRenderer>();
    Set(emotions, "m_Mouth", mouth.transform);
    return emotions;
  }

  private static string Mouth(CharacterBase kid)
  {
    // This throws if there is no Mouth child or if the renderer has no sprite yet.
    return kid.transform.Find("Mouth").GetComponent<SpriteRenderer>().sprite.name;
  }

  // Dropped, it lands and stands in one of its idle moves; a spider held over it makes it laugh a moment.
  [Fact]
  public void ACharacterStandsInItsIdleAnimationAndShowsEmotionsOnWhatHappensToIt()
  {
    Transform ground = Boot();
    CharacterInGUI kid = Kid(new Vector3(0, 1, 0));
    // The tag and a 1 by 2 box collider are set before activation; the spider made below carries
    // the trigger box.
    kid.tag = "Character";
    kid.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
    Face(kid);
    kid.gameObject.SetActive(true);
    // The spider is a draggable ball 4 units to the right. It carries a Laugh emotion on a trigger
    // collider with a Rigidbody2D.
    StandardDynamicBehaviourModel spider = Ball(new Vector3(4, 1, 0), "Spider%01");
    spider.gameObject.AddComponent<CharacterEmotionOnTrigger>().m_EmotionType = ExpressionType.Laugh;
    spider.gameObject.AddComponent<BoxCollider2D>().m_IsTrigger = true;
    spider.gameObject.AddComponent<Rigidbody2D>();
    EngineLoop.Step(2);

    Tap(new Vector3(0, 1, 0));
    EngineLoop.StepSeconds(1.5f);
    Animator animator = kid.GetComponent<Animator>();
    Assert.Equal("IdleGround", Model(kid));
    Assert.Same(ground, kid.transform.parent);
    // Animator integers are read from its private m_Integers dictionary. The idle index must be 0,
    // 1, 2, 4 or 5.
    var integers = (Dictionary<string, int>)Field(animator, "m_Integers");
    Assert.Contains(integers["IdleIndex"], new[] { 0, 1, 2, 4, 5 });
    Assert.False(animator.GetBool("IdleStatic"));
    Assert.Equal("Neutral_NoSound", Mouth(kid));

    // The spider is picked at (4, 1) and moved to (0, -2.5), over the standing kid, and within 0.6
    // seconds the mouth shows Laugh. Once the spider is moved away, held 1.5 seconds and dropped,
    // the mouth is Neutral_NoSound again.
    EngineLoop.TouchDown(0, Screen(new Vector3(4, 1, 0)));
    EngineLoop.Step();
    EngineLoop.TouchMove(0, Screen(new Vector3(0, -2.5f, 0)));
    EngineLoop.StepSeconds(0.6f);
    Assert.Equal("Laugh", Mouth(kid));
    EngineLoop.TouchMove(0, Screen(new Vector3(5, 1, 0)));
    EngineLoop.StepSeconds(1.5f);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    Assert.Equal("Neutral_NoSound", Mouth(kid));
    NoErrors();
  }

  // A trigger of the rig at the given path that takes mounts of the given types.
  private static T Trigger<T>(CharacterBase c, string path, Vector3 position, params MountType[] types) where T : CharacterTrigger
  {
    Transform parent = c.transform;
    // The path's parts are found or made one at a time, so triggers that share a prefix reuse the
    // same transforms, including Head 1 from Princess. Only the last part gets the position, the
    // MountHolder body and the trigger.
    foreach (string part in path.Split('/'))
      parent = parent.Find(part) ?? Make(part, Vector3.zero, parent).transform;
    parent.localPosition = position;
    Set(parent.gameObject.AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.MountHolder);
    T trigger = parent.gameObject.AddComponent<T>();
    // The accepted types are copied into a new list; passing no types gives an empty list.
    Set(trigger, "m_AvailableTypes", new List<MountType>(types));
    return trigger;
  }

  // A dressed character as a scene holds it, kept inactive: the rig parts its clothes and head are put on,
  // and the clothes manager with a dress (the character's first) and a suit, each with its packed object.
  private static Character Princess(Vector3 position)
  {
    Character princess = Kid<Character>(position, "Princess%01");
    // The data's head object is a template with a Parts child, matching the Parts under Head 1 on
    // the rig; hands and feet are set not to be replaced.
    GameObject head = new GameObject("HeadTemplate");
    Make("Parts", Vector3.zero, head.transform);
    DataCharacter data = ScriptableObject.CreateInstance<DataCharacter>();
    data.m_HeadObject = head;
    data.m_ReplaceHandsAndFoots = false;
    princess.SetParameters(data);
    // The chain is built from the inside out: the innermost Make is Scaler under the character,
    // which gives Scaler/Model/Body1/Spine1/Spine2/Spine3, the path that the callers' triggers
    // use.
    Transform spine = Make("Spine3", Vector3.zero, Make("Spine2", Vector3.zero, Make("Spine1", Vector3.zero,
      Make("Body1", Vector3.zero, Make("Model", Vector3.zero, Make("Scaler", Vector3.zero, princess.transform).transform).transform).transform).transform).transform).transform;
    Make("Parts", Vector3.zero, Make("Head 1", new Vector3(0, 1, 0), spine).transform);
    CharacterScelet scelet = princess.gameObject.AddComponent<CharacterScelet>();
    // The skin, skirt and body sprite hang on Spine3 with the renderers that CharacterScelet
    // points at; Dress reads the body sprite's name.
    scelet.m_BodySkin = Make("Body0", Vector3.zero, spine).transform;
    scelet.m_BodySkin.gameObject.AddComponent<MeshRenderer>();
    scelet.m_Skirt = Make("Skirt", Vector3.zero, spine).transform;
    scelet.m_Skirt.gameObject.AddComponent<SkinnedMeshRenderer>();
    scelet.m_BodySprite = Make("BodySprite", Vector3.zero, spine).transform;
    scelet.m_BodySprite.gameObject.AddComponent<SpriteRenderer>();
    princess.gameObject.AddComponent<CharacterClothes>();

    // The manager's data lists Dress and then Suit. Each gets data with an empty body path and an
    // upper-body sprite named after it, plus a wearable prefab under the inactive Prefabs holder.
    ClothesManager manager = new GameObject("Clothes").AddComponent<ClothesManager>();
    manager.m_Clothes = ScriptableObject.CreateInstance<DataClothesManager>();
    GameObject prefabs = new GameObject("Prefabs");
    prefabs.SetActive(false);
    foreach (string name in new[] { "Dress", "Suit" })
    {
      DataClothes clothes = ScriptableObject.CreateInstance<DataClothes>();
      clothes.m_ClothesName = name;
      clothes.m_BodyParentPath = "";
      clothes.m_UpperBodySprite = Picture(name);
      manager.m_Clothes.m_Clothes.Add(clothes);
      Clothes packed = Wearable<Clothes>(Vector3.zero, name, MountType.Body, prefabs.transform);
      // Each prefab's packed object is a child named Packed; the clothes test finds it active on
      // the dress that falls out.
      Set(packed, "m_PackedObject", Make("Packed", Vector3.zero, packed.transform));
      manager.m_Clothes.m_ClothesList.Add(packed.gameObject);
    }
    return princess;
  }

  // A draggable thing that is put on a character: its mount part, its data and its mount body.
  private static T Wearable<T>(Vector3 position, string name, MountType type, Transform parent = null) where T : Mount
  {
    // Built from a draggable ball that gets a MountBody child with a Mount-type circle body, then
    // the mount T with data of the given mount type.
    StandardDynamicBehaviourModel thing = Ball(position, name, parent);
    Set(Make("MountBody", Vector3.zero, thing.transform).AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.Mount);
    T mount = thing.gameObject.AddComponent<T>();
    DataMount data = ScriptableObject.CreateInstance<DataMount>();
    data.m_Type = type;
    mount.SetParameters(data);
    return mount;
  }

  private static string Dress(Character c)
  {
    return c.GetComponent<CharacterScelet>().m_BodySprite.GetComponent<SpriteRenderer>().sprite.name;
  }

  // A hat goes on the head and a necklace on the neck, hiding its back; taken off they fall. A suit dropped on
  // the body dresses the character in it: the suit is used up, the dress it wore falls out packed, and the
  // clothes it wears are what it saves.
  [Fact]
  public void ClothesHatsAndNecklacesArePutOnACharacterAndTakenOff()
  {
    Transform ground = Boot();
    // The ground is set as the floor for dynamic objects, and fallen objects are expected under
    // it.
    DestinationManager.Instance.m_FloorDynamicObjects = new[] { ground };
    Character princess = Princess(new Vector3(0, -2.5f, 0));
    // The hat trigger sits 0.5 above Head 1, with the neck trigger above Spine2 and the body
    // trigger below Spine1; each accepts a single type.
    HatTrigger head = Trigger<HatTrigger>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/Head 1/HatTrigger", new Vector3(0, 0.5f, 0), MountType.Hat);
    CharacterTrigger neck = Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/Spine1/Spine2/Neck", new Vector3(0, 0.5f, 0), MountType.Necklace);
    CharacterTrigger body = Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/Spine1/BodyTrigger", new Vector3(0, -0.5f, 0), MountType.Body);
    princess.gameObject.SetActive(true);
    Mount hat = Wearable<Mount>(new Vector3(-4, -2.5f, 0), "Hat%01", MountType.Hat);
    NeckleMount necklace = Wearable<NeckleMount>(new Vector3(4, -2.5f, 0), "Necklace%01", MountType.Necklace);
    GameObject back = Make("Back", Vector3.zero, necklace.transform);
    Set(necklace, "m_NeckleBack", back);
    Clothes suit = Wearable<Clothes>(new Vector3(6, -2.5f, 0), "Suit%01", MountType.Body);
    EngineLoop.Step(2);
    Assert.Equal("Dress", Dress(princess));

    // Both drags run before any step. After a second both items are mounted and reparented under
    // their triggers, and the necklace's back is hidden.
    Drag(new Vector3(-4, -2.5f, 0), head.transform.position);
    Drag(new Vector3(4, -2.5f, 0), neck.transform.position);
    EngineLoop.StepSeconds(1);
    Assert.Same(hat, head.GetMounted());
    Assert.Same(head.transform, hat.transform.parent);
    Assert.Same(necklace, neck.GetMounted());
    Assert.Same(neck.transform, necklace.transform.parent);
    Assert.False(back.activeSelf);

    // Dragging the hat away from the head unmounts it, and after 1.5 seconds it lies under the
    // ground.
    Drag(hat.transform.position, new Vector3(-3, -1, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(head.GetMounted());
    Assert.False(hat.IsMounted());
    Assert.Same(ground, hat.transform.parent);

    // The suit dropped on the body changes the body sprite to Suit, is used up, and leaves the
    // body trigger empty. The former dress falls under the ground as a new object whose name
    // starts with Dress% and whose Packed child is active.
    Drag(new Vector3(6, -2.5f, 0), body.transform.position);
    EngineLoop.StepSeconds(1.5f);
    Assert.Equal("Suit", Dress(princess));
    Assert.True(suit == null);
    Assert.Null(body.GetMounted());
    Clothes dress = ground.GetComponentInChildren<Clothes>();
    Assert.StartsWith("Dress%", dress.name);
    Assert.True(dress.transform.Find("Packed").gameObject.activeSelf);
    NoErrors();
  }

  // Glasses sit on the eyes at the height of the open eyes, at their own size; a pair of shoes goes one on each
  // foot and, taken off, back together into the pair, which can be picked up again.
  [Fact]
  public void GlassesGoOnTheEyesAndShoesOnBothFeet()
  {
    Boot();
    Character princess = Princess(new Vector3(0, -2.5f, 0));
    princess.gameObject.AddComponent<AudioSource>();
    // The glasses go on the Face trigger; Eyes, under it, holds EyesOpen 0.2 up, and the worn
    // glasses are expected to take that height.
    CharacterTrigger face = Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/Head 1/Face", new Vector3(-0.5f, 0.3f, 0), MountType.Glasses);
    Transform eyes = Make("Eyes", Vector3.zero, face.transform).transform;
    Make("EyesOpen", new Vector3(0, 0.2f, 0), eyes);
    CharacterTrigger feet = Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/Feet", new Vector3(0, -0.8f, 0), MountType.Shoes);
    // The feet trigger also carries a ShoeTrigger, whose legs sit 0.3 to the left and right.
    ShoeTrigger legs = feet.gameObject.AddComponent<ShoeTrigger>();
    legs.m_LeftLeg = Make("LeftLeg3", new Vector3(-0.3f, 0, 0), feet.transform).transform;
    legs.m_RightLeg = Make("RightLeg3", new Vector3(0.3f, 0, 0), feet.transform).transform;
    princess.gameObject.SetActive(true);
    GlassesMount glasses = Wearable<GlassesMount>(new Vector3(-4, -2.5f, 0), "Glasses%01", MountType.Glasses);
    glasses.Parameters().m_Scale = new Vector3(0.8f, 0.8f, 1);
    ShoeMount shoes = Wearable<ShoeMount>(new Vector3(4, -2.5f, 0), "Shoes%01", MountType.Shoes);
    shoes.gameObject.AddComponent<BoxCollider2D>();
    // Left and Right are the pair's two shoe children, and both wear scales are set to one.
    Transform left = Make("Left", new Vector3(-0.2f, 0, 0), shoes.transform).transform;
    Transform right = Make("Right", new Vector3(0.2f, 0, 0), shoes.transform).transform;
    shoes.m_LeftScale = shoes.m_RightScale = Vector3.one;
    EngineLoop.Step(2);

    // Worn, the glasses sit under Eyes at y 0.2 with the 0.8 scale from their data. The shoes are
    // held by both the feet trigger and ShoeTrigger, each half goes under its leg, and the pair's
    // collider is turned off.
    Drag(new Vector3(-4, -2.5f, 0), face.transform.position);
    Drag(new Vector3(4, -2.5f, 0), feet.transform.position);
    EngineLoop.StepSeconds(1);
    Assert.Same(eyes, glasses.transform.parent);
    Assert.Equal(0.2f, glasses.transform.localPosition.y, 3);
    Assert.Equal(0.8f, glasses.transform.localScale.x, 3);
    Assert.Same(shoes, feet.GetMounted());
    Assert.Same(shoes, legs.m_CurrentShoe);
    Assert.Same(legs.m_LeftLeg, left.parent);
    Assert.Same(legs.m_RightLeg, right.parent);
    Assert.False(shoes.GetComponent<BoxCollider2D>().enabled);

    // Taken off, both halves return under the pair, its collider is on again and it switches to
    // IdleGround.
    Drag(shoes.transform.position, new Vector3(4, -1, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(feet.GetMounted());
    Assert.Same(shoes.transform, left.parent);
    Assert.Same(shoes.transform, right.parent);
    Assert.True(shoes.GetComponent<BoxCollider2D>().enabled);
    Assert.Equal("IdleGround", Model(shoes));
    NoErrors();
  }

  // A sword held in the right hand keeps its data's pose; in the left hand it is turned over: its turn and width
  // mirrored and all of its offset from the hand the other way.
  [Fact]
  public void AMirroringMountIsTurnedOverInTheLeftHand()
  {
    Boot();
    Character princess = Princess(new Vector3(0, -2.5f, 0));
    // Both hands accept BothHands and sit at x -1 and x 1.
    CharacterTrigger left = Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/LeftHand", new Vector3(-1, 0, 0), MountType.BothHands);
    CharacterTrigger right = Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/RightHand", new Vector3(1, 0, 0), MountType.BothHands);
    princess.gameObject.SetActive(true);
    AnimatingMirrorMount[] swords = new AnimatingMirrorMount[2];
    for (int i = 0; i < 2; i++)
    {
      // Two swords are placed at x 4 and 6. Each gets animating data with offset (0.2, 0.1, 0.3),
      // a z turn of 30 and scale (1, 2, 1).
      swords[i] = Wearable<AnimatingMirrorMount>(new Vector3(4 + 2 * i, -2.5f, 0), "Sword%0" + (i + 1), MountType.BothHands);
      DataAnimatingMount data = ScriptableObject.CreateInstance<DataAnimatingMount>();
      data.m_Type = MountType.BothHands;
      data.m_Position = new Vector3(0.2f, 0.1f, 0.3f);
      data.m_Rotation = new Vector3(0, 0, 30);
      data.m_Scale = new Vector3(1, 2, 1);
      swords[i].SetParameters(data);
    }
    EngineLoop.Step(2);

    Drag(new Vector3(4, -2.5f, 0), left.transform.position);
    Drag(new Vector3(6, -2.5f, 0), right.transform.position);
    EngineLoop.StepSeconds(1);
    Assert.Same(left.transform, swords[0].transform.parent);
    // In the left hand the offset is fully negated to (-0.2, -0.1, -0.3) and the x scale becomes
    // -1. The z turn of -30 reads back as 330 through localEulerAngles.
    Assert.Equal(new Vector3(-0.2f, -0.1f, -0.3f), swords[0].transform.localPosition);
    Assert.Equal(new Vector3(-1, 2, 1), swords[0].transform.localScale);
    Assert.Equal(330f, swords[0].transform.localEulerAngles.z, 2);
    Assert.Same(right.transform, swords[1].transform.parent);
    // In the right hand x keeps 0.2 while y and z are negated; the scale and the 30 turn stay as
    // they are in the data.
    Assert.Equal(new Vector3(0.2f, -0.1f, -0.3f), swords[1].transform.localPosition);
    Assert.Equal(new Vector3(1, 2, 1), swords[1].transform.localScale);
    Assert.Equal(30f, swords[1].transform.localEulerAngles.z, 2);
    NoErrors();
  }

  // A standing character's animator is given the dance that its data picks.
  [Fact]
  public void AStandingCharacterTakesTheDanceOfItsData()
  {
    Boot();
    CharacterStanding kid = Kid<CharacterStanding>(Vector3.zero, "Kid%01");
    DataCharacter data = ScriptableObject.CreateInstance<DataCharacter>();
    data.m_DanceIndex = 2;
    kid.SetParameters(data);
    // Triggers with no types go at the arm, leg and body paths directly under Body1, without the
    // Scaler/Model prefix that Princess uses.
    foreach (string path in new[] { "Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1", "Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1", "LeftLeg1 1/LeftLeg2 1/LeftLeg3 1", "BodyTrigger" })
      Trigger<CharacterTrigger>(kid, "Body1/" + path, Vector3.zero);
    kid.gameObject.SetActive(true);
    EngineLoop.Step(2);
    // The dance index of 2 from the data is read back from the animator's private integer
    // dictionary.
    Assert.Equal(2, ((Dictionary<string, int>)Field(kid.GetComponent<Animator>(), "m_Integers"))["DanceIndex"]);
    NoErrors();
  }

  // The world scene as it loads: a room on the ground with the character and a hat in it, put there before
  // the load or after it (a first load without a save drops the world's dynamic objects).
  private static Character DressingRoom(bool before, out HatTrigger head, out Mount hat)
  {
    // The boot scene is built here instead of through Boot; the room from Room(true) is the floor
    // for dynamic objects and the parent of the character and the hat.
    BootScene.Build(app => app.Intro = false);
    Transform room = Room(true);
    DestinationManager.Instance.m_FloorDynamicObjects = new[] { room };
    // With before false, ten steps run first so the load is over before the character and hat are
    // added; with before true they already exist when the load happens.
    if (!before)
      EngineLoop.Step(10);
    Character princess = Princess(new Vector3(0, -2.5f, 0));
    head = Trigger<HatTrigger>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/Head 1/HatTrigger", new Vector3(0, 0.5f, 0), MountType.Hat);
    Trigger<CharacterTrigger>(princess, "Scaler/Model/Body1/Spine1/BodyTrigger", new Vector3(0, -0.5f, 0), MountType.Body);
    princess.transform.SetParent(room, true);
    princess.gameObject.SetActive(true);
    hat = Wearable<Mount>(new Vector3(-4, -2.5f, 0), "Hat%01", MountType.Hat);
    hat.transform.SetParent(room, true);
    EngineLoop.Step(10);
    return princess;
  }

  [Fact]
  public void ACharacterIsDressedAgainOnTheNextStartAsItWasLeft()
  {
    HatTrigger head;
    Mount hat;
    // First start: the objects are added after the load, then the hat is put on and a suit is
    // dressed.
    Character princess = DressingRoom(false, out head, out hat);
    Clothes suit = Wearable<Clothes>(new Vector3(6, -2.5f, 0), "Suit%01", MountType.Body);
    EngineLoop.Step(2);
    Drag(new Vector3(-4, -2.5f, 0), head.transform.position);
    Drag(new Vector3(6, -2.5f, 0), princess.transform.Find("Scaler/Model/Body1/Spine1/BodyTrigger").position);
    EngineLoop.StepSeconds(1.5f);
    Assert.Equal("Suit", Dress(princess));
    // After the restart the same objects are built before the load, and the body is expected to be
    // Suit with the hat on the head again.
    Restart();

    princess = DressingRoom(true, out head, out hat);
    Assert.Equal("Suit", Dress(princess));
    Assert.Same(hat, head.GetMounted());
    Assert.Same(head.transform, hat.transform.parent);
    Drag(hat.transform.position, new Vector3(-3, -1, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(head.GetMounted());
    NoErrors();
  }

  // A torch put in the right hand goes over to the left hand, which holds it turned; the right stays free.
  [Fact]
  public void AnObjectPutInOneHandIsPassedToTheOtherHand()
  {
    Boot();
    Character princess = Princess(new Vector3(0, -2.5f, 0));
    CharacterScelet scelet = princess.GetComponent<CharacterScelet>();
    // Hand triggers go at the ends of both arm chains and are registered on the skeleton; only the
    // right one is flagged as the right hand.
    scelet.m_RightTrigger = Trigger<CharacterTriggerHand>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1/Trigger", new Vector3(1, 0, 0), MountType.RightHand);
    scelet.m_LeftTrigger = Trigger<CharacterTriggerHand>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/LeftArm1 1/LeftArm2 1/LeftArm3 1/Trigger", new Vector3(-1, 0, 0), MountType.LeftHand);
    Set(scelet.m_RightTrigger, "m_RightHand", true);
    // H1 is a sibling of the left trigger under the left arm's end, and it is expected to turn 180
    // degrees about x while the left hand holds the torch.
    Make("H1", Vector3.zero, scelet.m_LeftTrigger.transform.parent);
    princess.gameObject.SetActive(true);
    MountToOtherHand torch = Wearable<MountToOtherHand>(new Vector3(4, -2.5f, 0), "Torch%01", MountType.RightHand);
    DataAnimatingMount data = ScriptableObject.CreateInstance<DataAnimatingMount>();
    data.m_Type = MountType.RightHand;
    torch.SetParameters(data);
    // The torch's data names RightHand, but its HandType is Left.
    torch.m_HandType = MountToOtherHand.HandType.Left;
    EngineLoop.Step(2);

    // Dropped on the right hand, the torch ends up in the left: the right holds nothing, and the
    // left becomes its parent and is flipped while the right is not.
    Drag(new Vector3(4, -2.5f, 0), scelet.m_RightTrigger.transform.position);
    EngineLoop.StepSeconds(1);
    Assert.Null(scelet.m_RightTrigger.GetMounted());
    Assert.Same(torch, scelet.m_LeftTrigger.GetMounted());
    Assert.Same(scelet.m_LeftTrigger.transform, torch.transform.parent);
    Assert.True(scelet.m_LeftTrigger.IsFlipped());
    Assert.False(scelet.m_RightTrigger.IsFlipped());
    // The absolute dot product ignores sign, since q and -q give the same turn; a value above
    // 0.999 means almost exactly 180 degrees about x.
    Assert.True(Mathf.Abs(Quaternion.Dot(Quaternion.Euler(180, 0, 0), scelet.m_LeftTrigger.transform.parent.Find("H1").localRotation)) > 0.999f);
    NoErrors();
  }

  // A trigger takes only its types and nothing of its own character, and clothes the manager does not know
  // are not put on; a hand made busy lets go of what it holds and takes nothing; a second hat knocks the first off.
  [Fact]
  public void ATriggerTakesOnlyWhatItsRulesAllow()
  {
    Transform ground = Boot();
    Character princess = Princess(new Vector3(0, -2.5f, 0));
    HatTrigger head = Trigger<HatTrigger>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/Head 1/HatTrigger", new Vector3(0, 0.5f, 0), MountType.Hat);
    // This right hand accepts both RightHand and Hat, so the hat can be put in it.
    CharacterTriggerHand hand = Trigger<CharacterTriggerHand>(princess, "Scaler/Model/Body1/Spine1/Spine2/Spine3/RightArm1 1/RightArm2 1/RightArm3 1/Trigger", new Vector3(1.5f, 0, 0), MountType.RightHand, MountType.Hat);
    Set(hand, "m_RightHand", true);
    princess.GetComponent<CharacterScelet>().m_RightTrigger = hand;
    // A mount on the character itself, which the head is expected to refuse.
    Mount own = princess.gameObject.AddComponent<Mount>();
    own.SetParameters(ScriptableObject.CreateInstance<DataMount>());
    princess.gameObject.SetActive(true);
    Mount hat = Wearable<Mount>(new Vector3(-4, -2.5f, 0), "Hat%01", MountType.Hat);
    Mount cap = Wearable<Mount>(new Vector3(-6, -2.5f, 0), "Cap%01", MountType.Hat);
    Mount glasses = Wearable<Mount>(new Vector3(4, -2.5f, 0), "Glasses%01", MountType.Glasses);
    Clothes rags = Wearable<Clothes>(new Vector3(6, -2.5f, 0), "Rags%01", MountType.Body);
    EngineLoop.Step(2);

    // Checked before any drag: the head takes the hat but not the glasses or the character's own
    // mount, and the rags, which are not in the manager's Dress and Suit list, cannot be mounted
    // on it.
    Assert.True(head.CanMount(hat));
    Assert.False(head.CanMount(glasses));
    Assert.False(head.CanMount(own));
    Assert.False(rags.CanBeMounted(head));

    Drag(new Vector3(-4, -2.5f, 0), hand.transform.position);
    EngineLoop.StepSeconds(1);
    Assert.Same(hat, hand.GetMounted());
    // Turning on the right-hand decision drops the hat to the ground within 1.5 seconds, and the
    // hand then refuses the cap.
    princess.GetComponent<BehaviourDecisionBase>().Get<RightHandDecisionType>().SetOn(true);
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(hand.GetMounted());
    Assert.Same(ground, hat.transform.parent);
    Assert.False(hand.CanMount(cap));

    // The cap goes on the head first. When the hat is dropped on the head after it, the hat takes
    // the place and the cap falls to the ground unmounted.
    Drag(new Vector3(-6, -2.5f, 0), head.transform.position);
    EngineLoop.StepSeconds(1);
    Drag(hat.transform.position, head.transform.position);
    EngineLoop.StepSeconds(1.5f);
    Assert.Same(hat, head.GetMounted());
    Assert.False(cap.IsMounted());
    Assert.Same(ground, cap.transform.parent);
    NoErrors();
  }

  // The open bar closes by itself after five seconds untouched, but not while a character in it is held.
  [Fact]
  public void TheSelectionBarClosesWhenLeftUntouched()
  {
    Boot();
    CharacterSelection bar = Bar();
    CharacterInGUI kid = Kid(new Vector3(0, 0, 0));
    kid.gameObject.SetActive(true);
    EngineLoop.Step(2);
    bar.ApplyState(new CharacterSelectionMicroSaveData { Characters = new List<string> { "Kid%01" } });
    bar.TogglePanel();
    EngineLoop.StepSeconds(1);
    Transform holder = CameraControll.Instance.GetCamera().transform.parent;
    // Opening the bar lowers the camera holder to y -2, and closing the bar returns it to 0.
    Assert.Equal(-2f, holder.position.y, 3);

    // Held over the kid for 6 seconds, the bar stays open. After the release it is still open at 4
    // seconds and closed at 6, so the five seconds count from the release.
    EngineLoop.TouchDown(0, Screen(kid.transform.position));
    EngineLoop.StepSeconds(6);
    Assert.True(bar.IsOpened());
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(4);
    Assert.True(bar.IsOpened());
    EngineLoop.StepSeconds(2);
    Assert.False(bar.IsOpened());
    Assert.Equal(0f, holder.position.y, 3);
    Assert.True(kid.IsInGui());
    NoErrors();
  }
}
