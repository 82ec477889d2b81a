/*
 * Checks how draggable objects snap into holders. Each test builds a small scene, drags objects
 * with Drag and steps the engine loop before checking the result. Most tests share the Holder and
 * Ball builders. A holder stays inactive so each test can write its private fields through Set
 * before switching it on, and a ball carries a snapper with its own parameters and a snap body.
 * The checks cover the holder that took the object, its parent transform, its position and model
 * state name, and side effects such as cover, sound and sparks. Every test ends with NoErrors, and
 * the last one goes through a Restart to check the saved state.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class SnapTests : GameTestBase
{
  // The boot scene with a ground and a clip for the snap sound.
  private static void Boot()
  {
    // The extra clip is registered under the CastleSounds.Snap key and named the same. The first
    // test reads that name back from the recess's AudioSource.
    Scene.Boot();
    SoundManager.Instance.GetParameters().m_Pick.Add(new CustomSound2() { m_SoundEnum = CastleSounds.Snap, m_AudioClip = new AudioClip() { name = CastleSounds.Snap, m_Samples = 44100 } });
  }

  // A holder on a static object, kept inactive while its fields are set, taking objects named "Ball" into its spot.
  private static T Holder<T>(Vector3 position, string name = "Holder%01") where T : SnapperHolder
  {
    // Activation is left to each caller: every test sets its extra fields and only then calls
    // SetActive(true), so the holder starts with them in place.
    GameObject go = Inactive(name, position);
    go.AddComponent<StaticObject>();
    // The spot offset (0, 0.5, 0) is why a ball dropped on a holder at (3, 0, 0) ends at (3, 0.5,
    // 0) in the first test.
    T holder = Takes(go.AddComponent<T>(), "Ball", "Spot0", new Vector3(0, 0.5f, 0));
    holder.Parameters().m_Effect = ParticleType.SparksHit;
    return holder;
  }

  // A draggable ball with a snapper part and its snap body.
  private static Snapper Ball(Vector3 position, string name = "Ball%01")
  {
    StandardDynamicBehaviourModel ball = Scene.Ball(position, name);
    // Set writes the private m_Type, so the SnapBody child is marked with the Snapper body type.
    Set(Make("SnapBody", Vector3.zero, ball.transform).AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.Snapper);
    Snapper snapper = ball.gameObject.AddComponent<Snapper>();
    // Each ball gets its own DataSnapper instance, so the key test can change one ball's m_Offset
    // without touching the others.
    snapper.SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    return snapper;
  }

  // The recess hides its cover when something is put in it, with the snap sound and sparks.
  [Fact]
  public void DroppedOnAHolderThatTakesItTheObjectSnapsIntoPlaceAndTheHolderReacts()
  {
    Boot();
    SecretRecessSH recess = Holder<SecretRecessSH>(new Vector3(3, 0, 0));
    GameObject cover = Make("Cover", Vector3.zero, recess.transform);
    cover.AddComponent<PhysicsSingleCircle>();
    Set(recess, "m_HideTransform", cover.transform);
    recess.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-2, 1, 0));
    // Two steps let the newly active holder and ball start before the first drag.
    EngineLoop.Step(2);

    // The drop point lies 0.2 above the holder's centre. After one second the ball is expected to
    // have moved up to the spot at 0.5 and be parented to it.
    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(recess, ball.GetSnapperHolder());
    Assert.Same(recess.GetSnapTransform(0), ball.transform.parent);
    Assert.Equal(new Vector3(3, 0.5f, 0), ball.transform.position);
    Assert.Equal("IdleAfterMountOrSnap", Model(ball));
    Assert.False(cover.activeSelf);
    // The true argument also searches inactive children, so the controller is found whatever its
    // active state.
    AudioController sound = recess.GetComponentInChildren<AudioController>(true);
    Assert.Equal(CastleSounds.Snap, sound.GetComponent<AudioSource>().clip.name);
    Assert.NotNull(GameObject.Find("SparksHit"));
    NoErrors();
  }

  // The fairy's hand holds a key aslant at its spot's offset, raised by the key's own offset above its bottom.
  [Fact]
  public void TheFairysHandHoldsAKeyAtItsSpotsOffset()
  {
    Boot();
    FejaRaktoSH hand = Holder<FejaRaktoSH>(new Vector3(3, 0, 0));
    hand.gameObject.AddComponent<BoxCollider2D>();
    hand.Parameters().m_Offsets.Add(new Vector3(0.1f, 0.2f, 0));
    hand.m_FejaBody = Make<SVGImporter.SVGRenderer>("Fairy", Vector3.zero, hand.transform);
    hand.m_Fejos = new[] { ScriptableObject.CreateInstance<SVGImporter.SVGAsset>(), ScriptableObject.CreateInstance<SVGImporter.SVGAsset>() };
    // One Face child serves all three face transforms.
    hand.m_FejosAkisL = hand.m_FejosAkisR = hand.m_FejosBurna = Make("Face", Vector3.zero, hand.transform).transform;
    hand.gameObject.SetActive(true);
    Snapper key = Ball(new Vector3(-2, 1, 0));
    key.Parameters().m_Offset = new Vector3(0, 0.3f, 0);
    Set(key.GetComponent<ObjectBottom>(), "m_Center", new Vector3(0, -0.4f, 0));
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(hand, key.GetSnapperHolder());
    // Expected local y 0.9 is 0.2 from the spot offset, plus the key's m_Offset 0.3, plus 0.4 to
    // bring its bottom centre up from -0.4. The x of 0.1 is the spot offset alone.
    Assert.Equal(0, Vector3.Distance(new Vector3(0.1f, 0.9f, 0), key.transform.localPosition), 3);
    // 315 degrees is a turn of -45 degrees about z, checked to two decimal places.
    Assert.Equal(315f, key.transform.localEulerAngles.z, 2);
    NoErrors();
  }

  /// <summary>
  /// The holder takes only objects named Ball, so a ball built as Stone%01 is refused, stays unheld
  /// and comes to rest on the ground as usual.
  /// </summary>
  [Fact]
  public void DroppedOnAHolderThatRefusesItTheObjectFallsAsUsual()
  {
    // Scene.Boot returns the ground transform, which the refused stone must end up parented to.
    Transform ground = Scene.Boot();
    SnapperHolder holder = Holder<SnapperHolder>(new Vector3(3, 0, 0));
    holder.gameObject.SetActive(true);
    Snapper stone = Ball(new Vector3(-2, 1, 0), "Stone%01");
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    // One and a half seconds covers the fall from the drop point to rest on the ground.
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(stone.GetSnapperHolder());
    Assert.Null(holder.GetAnySnappedSnapper());
    Assert.Equal("IdleGround", Model(stone));
    Assert.Same(ground, stone.transform.parent);
    NoErrors();
  }

  [Fact]
  public void DraggedOutOfItsHolderTheObjectIsReleasedAndTheHolderTurnsBack()
  {
    Transform ground = Scene.Boot();
    SecretRecessSH recess = Holder<SecretRecessSH>(new Vector3(3, 0, 0));
    GameObject cover = Make("Cover", Vector3.zero, recess.transform);
    Set(recess, "m_HideTransform", cover.transform);
    recess.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-2, 1, 0));
    EngineLoop.Step(2);
    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    // The cover is hidden before the release, so the later check that it is active again shows the
    // holder turning back.
    Assert.False(cover.activeSelf);

    // The drag starts at (3, 0.5, 0), where the snapped ball now sits on its spot, not where it
    // was dropped.
    Drag(new Vector3(3, 0.5f, 0), new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(ball.GetSnapperHolder());
    Assert.Null(recess.GetAnySnappedSnapper());
    Assert.True(cover.activeSelf);
    Assert.Equal("IdleGround", Model(ball));
    Assert.Same(ground, ball.transform.parent);
    NoErrors();
  }

  // Two spots shown: a third object pushes the front one into the stack, where it shrinks away; taking the
  // front one out brings the last stacked back. An object wider than the holder is shrunk to its width, one
  // wider than it accepts is refused.
  [Fact]
  public void AWidthLimitedUnlimitedHolderTakesSeveralAndStacksTheOverflow()
  {
    Scene.Boot();
    WidthUnlimitedSnapperHolder holder = Holder<WidthUnlimitedSnapperHolder>(new Vector3(3, 0, 0));
    Transform stack = Make("Stack", new Vector3(0, 1, 0), holder.transform).transform;
    Set(holder, "m_StackTranform", stack);
    Set(holder, "m_VisibleCount", 2);
    Set(holder, "m_Step", 0.2f);
    // Against the ball widths 0.5, 1.2, 1 and 2 below, only the last exceeds m_AcceptableWidth 1.5
    // and is refused. Only 1.2 is wider than m_Width 1 and gets shrunk.
    Set(holder, "m_Width", 1f);
    Set(holder, "m_AcceptableWidth", 1.5f);
    holder.gameObject.SetActive(true);
    Snapper[] balls = new Snapper[4];
    float[] widths = { 0.5f, 1.2f, 1f, 2f };
    for (int i = 0; i < balls.Length; i++)
    {
      // Balls stand at x = -4, -2, 0 and 2, and each drag later starts from the same point, so
      // each drag picks up its own ball.
      balls[i] = Ball(new Vector3(-4 + 2 * i, 1, 0), "Ball%0" + i);
      Set(balls[i].GetComponent<ObjectBottom>(), "m_Width", widths[i]);
    }
    EngineLoop.Step(2);

    for (int i = 0; i < balls.Length; i++)
    {
      Drag(new Vector3(-4 + 2 * i, 1, 0), new Vector3(3, 0.2f, 0));
      // Each ball gets a second to snap before the next one is dropped, so they arrive in index
      // order.
      EngineLoop.StepSeconds(1);
    }
    Assert.All(new[] { 0, 1, 2 }, i => Assert.Same(holder, balls[i].GetSnapperHolder()));
    Assert.Null(balls[3].GetSnapperHolder());
    Assert.Equal("IdleGround", Model(balls[3]));
    Assert.Same(stack, balls[0].transform.parent);
    Assert.Same(stack, balls[1].transform.parent);
    Assert.Equal(Vector3.zero, balls[1].transform.localScale);
    Assert.Same(holder.GetSnapTransform(0), balls[2].transform.parent);

    // The drag starts at spot 0 at (3, 0.5, 0), so it takes out balls[2], the one holding that
    // spot.
    Drag(new Vector3(3, 0.5f, 0), new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(1);
    Assert.Null(balls[2].GetSnapperHolder());
    Assert.Same(holder.GetSnapTransform(0), balls[1].transform.parent);
    Assert.Equal(Vector3.one, balls[1].transform.localScale);
    // balls[1] is 1.2 wide against a holder width of 1, so spot 0 is scaled by 1 / 1.2, about
    // 0.833, to fit it.
    Assert.Equal(1 / 1.2f, holder.GetSnapTransform(0).localScale.x, 3);
    NoErrors();
  }

  [Fact]
  public void ADestroyingHolderConsumesWhatIsDroppedOnIt()
  {
    Boot();
    SnapperHolderDestroy bin = Holder<SnapperHolderDestroy>(new Vector3(3, 0, 0));
    bin.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-2, 1, 0));
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    // The check runs straight after the drag, before any step, so the state is set on the drop
    // itself.
    Assert.Equal("ShrinkDestroy", Model(ball));
    EngineLoop.StepSeconds(2);
    // == uses Unity's overloaded equality, which is true for a destroyed object even while the C#
    // reference still exists.
    Assert.True(ball == null);
    Assert.NotNull(bin.GetComponentInChildren<AudioController>(true));
    NoErrors();
  }

  // A closet whose shelves scroll while its button is held; a holder on the shelves draws what it holds cut out.
  [Fact]
  public void AScrollingHolderMovesWhatItHoldsWithTheShelvesAndCutsItOut()
  {
    Boot();
    GameObject closetObject = Inactive("Closet%01", Vector3.zero);
    closetObject.AddComponent<StaticObject>();
    Closet closet = closetObject.AddComponent<Closet>();
    Transform shelves = Make("Shelves", new Vector3(-2, 0, 0), closetObject.transform).transform;
    // Each marker child is named after the closet field it is set on, so the clip container below
    // finds the same two corners by name.
    foreach (var (field, x, y) in new[] { ("m_LeftBottom", -2f, -1f), ("m_RightTop", 2f, 2f), ("m_Left", -2f, 0f), ("m_Right", 6f, 0f) })
      Set(closet, field, Make(field, new Vector3(x, y, 0), closetObject.transform).transform);
    Set(closet, "m_ScrollTransform", shelves);
    Set(closet, "m_ScrollSpeed", 0.1f);
    CameraClipContainer clip = Make("Clip", Vector3.zero, closetObject.transform).AddComponent<CameraClipContainer>();
    Set(clip, "m_LeftBottom", closetObject.transform.Find("m_LeftBottom"));
    Set(clip, "m_RightTop", closetObject.transform.Find("m_RightTop"));
    Set(closet, "m_ClipContainer", clip);
    ScrollingSH holder = Holder<ScrollingSH>(new Vector3(3, 0, 0));
    // With worldPositionStays false, the holder's (3, 0, 0) becomes local to the shelves at (-2,
    // 0, 0). That puts it at world (1, 0, 0), the drop point used below.
    holder.transform.SetParent(shelves, false);
    holder.m_CutOutMaterial = (Material)System.Activator.CreateInstance(typeof(Material), true);
    holder.m_StandardMaterial = (Material)System.Activator.CreateInstance(typeof(Material), true);
    holder.gameObject.SetActive(true);
    GameObject button = Inactive("Button%01", new Vector3(0, -2, 0));
    button.AddComponent<StaticObject>();
    button.AddComponent<SVGImporter.SVGRenderer>();
    Make("Body", Vector3.zero, button.transform).AddComponent<PhysicsSingleCircle>();
    ScrollWepCloset scroll = button.AddComponent<ScrollWepCloset>();
    scroll.m_Closet = closet;
    scroll.m_Dir = -1;
    closetObject.SetActive(true);
    button.SetActive(true);
    Snapper ball = Ball(new Vector3(-1, 1, 0));
    // This sprite renderer is where the cut-out material is expected after the snap.
    SpriteRenderer sprite = ball.gameObject.AddComponent<SpriteRenderer>();
    EngineLoop.Step(2);
    Drag(new Vector3(-1, 1, 0), new Vector3(1, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(holder, ball.GetSnapperHolder());
    Assert.Same(holder.m_CutOutMaterial, sprite.sharedMaterial);

    // The touch is held on the button at (0, -2, 0) for a second, then released for one more
    // second.
    EngineLoop.TouchDown(0, Screen(new Vector3(0, -2, 0)));
    EngineLoop.StepSeconds(1);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.True(shelves.position.x < -3, shelves.position.ToString());
    // The holder is 3 to the right of the shelves, and the ball sits on its spot at the same x, so
    // its x is the shelves' x plus 3.
    Assert.Equal(shelves.position.x + 3, ball.transform.position.x, 3);
    Assert.Same(holder.GetSnapTransform(0), ball.transform.parent);
    NoErrors();
  }

  // A holder takes by name or tag only into a free spot, not while a concurrent holder or a holder inside it
  // holds something, not an object that is already held, nor its own carrier; a one-time holder never again.
  [Fact]
  public void AHolderRefusesWhatItsRulesForbid()
  {
    Scene.Boot();
    SnapperHolder holder = Holder<SnapperHolder>(new Vector3(3, 0, 0));
    SnapperHolder other = Holder<SnapperHolder>(new Vector3(-3, 0, 0), "Holder%02");
    OneTimeSnapperHolder once = Holder<OneTimeSnapperHolder>(new Vector3(0, 3, 0), "Holder%03");
    // With this tag the holder takes anything tagged Fruit as well as the Ball name from the
    // Holder helper. So the pear and ball count, while the stone has neither.
    holder.Parameters().m_SnapTags.Add("Fruit");
    Set(holder, "m_ConcurentSnapperHolders", new[] { other });
    SnapperHolder inner = Holder<SnapperHolder>(new Vector3(0, 0, 0), "Holder%04");
    // inner sits at the holder's centre as its child, which makes it a holder inside it for the
    // rules below.
    inner.transform.SetParent(holder.transform, false);
    foreach (SnapperHolder h in new[] { holder, other, once, inner })
      h.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-1, -2, 0));
    Snapper pear = Ball(new Vector3(0, -2, 0), "Pear%01");
    Snapper stone = Ball(new Vector3(1, -2, 0), "Stone%01");
    pear.tag = "Fruit";
    // This holder rides on the stone and takes the name Stone, yet must still refuse the stone
    // that carries it.
    SnapperHolder carried = Holder<SnapperHolder>(Vector3.zero, "Holder%05");
    carried.transform.SetParent(stone.transform, false);
    carried.Parameters().m_SnapNames.Add("Stone");
    carried.gameObject.SetActive(true);
    EngineLoop.Step(2);

    // CanSnap, Snap and Release are called directly, without dragging, to step through each rule
    // in turn. Every Snap is released before the next holder is tried.
    Assert.True(holder.CanSnap(ball) && holder.CanSnap(pear));
    Assert.False(holder.CanSnap(stone));
    Assert.False(carried.CanSnap(stone));
    other.Snap(ball);
    Assert.False(holder.CanSnap(pear));
    other.Release(ball);
    inner.Snap(ball);
    Assert.False(holder.CanSnap(pear));
    // While inner holds the ball, other refuses it because it is already held.
    Assert.False(other.CanSnap(ball));
    inner.Release(ball);
    holder.Snap(ball);
    Assert.False(holder.CanSnap(pear));

    once.Snap(pear);
    once.Release(pear);
    Assert.False(once.CanSnap(pear));
    EngineLoop.StepSeconds(1);
    NoErrors();
  }

  // Dropped where two holders meet it goes into the nearer; when that one is full, into the other.
  [Fact]
  public void ADroppedObjectGoesIntoTheNearestHolderThatTakesIt()
  {
    Boot();
    SnapperHolder near = Holder<SnapperHolder>(new Vector3(3, 0, 0));
    // far is 0.6 to the right of near, so the drop point (3.1, 0, 0) is 0.1 from near and 0.5 from
    // far.
    SnapperHolder far = Holder<SnapperHolder>(new Vector3(3.6f, 0, 0), "Holder%02");
    near.gameObject.SetActive(true);
    far.gameObject.SetActive(true);
    Snapper first = Ball(new Vector3(-2, 1, 0));
    Snapper second = Ball(new Vector3(-3, 1, 0), "Ball%02");
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3.1f, 0, 0));
    EngineLoop.StepSeconds(1);
    // near's one spot is taken by the first ball, so the second, dropped at the same point, goes
    // to far.
    Drag(new Vector3(-3, 1, 0), new Vector3(3.1f, 0, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(near, first.GetSnapperHolder());
    Assert.Same(far, second.GetSnapperHolder());
    NoErrors();
  }

  // The world scene as it loads: a room on the ground holding a recess, and a ball put in it before or after
  // the load (a first load without a save drops the world's dynamic objects).
  private static SecretRecessSH Room(bool before, out GameObject cover, out Snapper ball)
  {
    BootScene.Build(app => app.Intro = false);
    Transform room = Scene.Room(true);
    SecretRecessSH recess = Holder<SecretRecessSH>(new Vector3(3, 0, 0));
    recess.transform.SetParent(room, false);
    cover = Make("Cover", Vector3.zero, recess.transform);
    Set(recess, "m_HideTransform", cover.transform);
    recess.gameObject.SetActive(true);
    // The false flag of SetParent keeps local values, so a ball placed before the load sits at
    // local (-2, 4, -5) inside the room.
    ball = before ? Ball(new Vector3(-2, 4, -5)) : null;
    ball?.transform.SetParent(room, false);
    // Ten steps let the world scene load.
    EngineLoop.Step(10);
    if (!before)
    {
      ball = Ball(new Vector3(-2, 1, 0));
      // Here the world position is kept, so the ball stays at (-2, 1, 0) after joining the room.
      ball.transform.SetParent(room, true);
      EngineLoop.Step(2);
    }
    return recess;
  }

  // What a holder holds is saved and is back in it, held, on the next start.
  [Fact]
  public void WhatAHolderHoldsIsInItAgainOnTheNextStart()
  {
    GameObject cover;
    Snapper ball;
    SecretRecessSH recess = Room(false, out cover, out ball);
    Drag(ball.transform.position, recess.transform.position + new Vector3(0, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(recess, ball.GetSnapperHolder());
    // Restart ends this run, so the next Room call is a fresh start that reads what was saved.
    Restart();

    recess = Room(true, out cover, out ball);
    Assert.Same(recess.GetSnapTransform(0), ball.transform.parent);
    Assert.Same(recess, ball.GetSnapperHolder());
    Assert.False(cover.activeSelf);
    // Dragging from the ball's own position takes it out of the restored holder.
    Drag(ball.transform.position, new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(recess.GetAnySnappedSnapper());
    Assert.True(cover.activeSelf);
    NoErrors();
  }
}
