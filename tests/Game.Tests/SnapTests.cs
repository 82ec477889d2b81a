using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SnapTests : GameTestBase
{
  // The boot scene with a ground and a clip for the snap sound.
  private static void Boot()
  {
    ObjectsTests.Boot();
    SoundManager.Instance.GetParameters().m_Pick.Add(new CustomSound2() { m_SoundEnum = CastleSounds.Snap, m_AudioClip = new AudioClip() { name = CastleSounds.Snap, m_Samples = 44100 } });
  }

  // A drag that holds still at the end for half a second, so the object is under the finger when let go.
  internal static void Drag(Vector3 from, Vector3 to, int frames = 10)
  {
    EngineLoop.TouchDown(0, ObjectsTests.Screen(from));
    EngineLoop.Step();
    for (int i = 1; i <= frames; i++)
    {
      EngineLoop.TouchMove(0, ObjectsTests.Screen(Vector3.Lerp(from, to, i / (float)frames)));
      EngineLoop.Step();
    }
    EngineLoop.StepSeconds(0.5f);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  // A holder on a static object, kept inactive while its fields are set, taking objects named "Ball" into its spot.
  private static T Holder<T>(Vector3 position, string name = "Holder%01") where T : SnapperHolder
  {
    GameObject go = ObjectsTests.Make(name, position);
    go.SetActive(false);
    go.AddComponent<StaticObject>();
    T holder = go.AddComponent<T>();
    ObjectsTests.Set(ObjectsTests.Make("Body", Vector3.zero, go.transform).AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.SnapperHolder);
    DataSnapperHolder data = ScriptableObject.CreateInstance<DataSnapperHolder>();
    data.m_SnapNames.Add("Ball");
    data.m_Effect = ParticleType.SparksHit;
    holder.SetParameters(data);
    holder.SetSnapTransforms(new List<Transform> { ObjectsTests.Make("Spot0", new Vector3(0, 0.5f, 0), go.transform).transform });
    ObjectsTests.Set(holder, "m_ConcurentSnapperHolders", new SnapperHolder[0]);
    return holder;
  }

  // A draggable ball with a snapper part and its snap body.
  private static Snapper Ball(Vector3 position, string name = "Ball%01")
  {
    StandardDynamicBehaviourModel ball = ObjectsTests.Ball(position, name);
    ObjectsTests.Set(ObjectsTests.Make("SnapBody", Vector3.zero, ball.transform).AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.Snapper);
    Snapper snapper = ball.gameObject.AddComponent<Snapper>();
    snapper.SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    return snapper;
  }

  private static string Model(Component c)
  {
    return c.GetComponent<BehaviourModelBase>().GetCurModelType();
  }

  // The recess hides its cover when something is put in it, with the snap sound and sparks.
  [Fact]
  public void DroppedOnAHolderThatTakesItTheObjectSnapsIntoPlaceAndTheHolderReacts()
  {
    Boot();
    SecretRecessSH recess = Holder<SecretRecessSH>(new Vector3(3, 0, 0));
    GameObject cover = ObjectsTests.Make("Cover", Vector3.zero, recess.transform);
    cover.AddComponent<PhysicsSingleCircle>();
    ObjectsTests.Set(recess, "m_HideTransform", cover.transform);
    recess.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-2, 1, 0));
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(recess, ball.GetSnapperHolder());
    Assert.Same(recess.GetSnapTransform(0), ball.transform.parent);
    Assert.Equal(new Vector3(3, 0.5f, 0), ball.transform.position);
    Assert.Equal("IdleAfterMountOrSnap", Model(ball));
    Assert.False(cover.activeSelf);
    AudioController sound = recess.GetComponentInChildren<AudioController>(true);
    Assert.Equal(CastleSounds.Snap, sound.GetComponent<AudioSource>().clip.name);
    Assert.NotNull(GameObject.Find("SparksHit"));
    ObjectsTests.NoErrors();
  }

  [Fact]
  public void DroppedOnAHolderThatRefusesItTheObjectFallsAsUsual()
  {
    Transform ground = ObjectsTests.Boot();
    SnapperHolder holder = Holder<SnapperHolder>(new Vector3(3, 0, 0));
    holder.gameObject.SetActive(true);
    Snapper stone = Ball(new Vector3(-2, 1, 0), "Stone%01");
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(stone.GetSnapperHolder());
    Assert.Null(holder.GetAnySnappedSnapper());
    Assert.Equal("IdleGround", Model(stone));
    Assert.Same(ground, stone.transform.parent);
    ObjectsTests.NoErrors();
  }

  [Fact]
  public void DraggedOutOfItsHolderTheObjectIsReleasedAndTheHolderTurnsBack()
  {
    Transform ground = ObjectsTests.Boot();
    SecretRecessSH recess = Holder<SecretRecessSH>(new Vector3(3, 0, 0));
    GameObject cover = ObjectsTests.Make("Cover", Vector3.zero, recess.transform);
    ObjectsTests.Set(recess, "m_HideTransform", cover.transform);
    recess.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-2, 1, 0));
    EngineLoop.Step(2);
    Drag(new Vector3(-2, 1, 0), new Vector3(3, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.False(cover.activeSelf);

    Drag(new Vector3(3, 0.5f, 0), new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(ball.GetSnapperHolder());
    Assert.Null(recess.GetAnySnappedSnapper());
    Assert.True(cover.activeSelf);
    Assert.Equal("IdleGround", Model(ball));
    Assert.Same(ground, ball.transform.parent);
    ObjectsTests.NoErrors();
  }

  // Two spots shown: a third object pushes the front one into the stack, where it shrinks away; taking the
  // front one out brings the last stacked back. An object wider than the holder is shrunk to its width, one
  // wider than it accepts is refused.
  [Fact]
  public void AWidthLimitedUnlimitedHolderTakesSeveralAndStacksTheOverflow()
  {
    ObjectsTests.Boot();
    WidthUnlimitedSnapperHolder holder = Holder<WidthUnlimitedSnapperHolder>(new Vector3(3, 0, 0));
    Transform stack = ObjectsTests.Make("Stack", new Vector3(0, 1, 0), holder.transform).transform;
    ObjectsTests.Set(holder, "m_StackTranform", stack);
    ObjectsTests.Set(holder, "m_VisibleCount", 2);
    ObjectsTests.Set(holder, "m_Step", 0.2f);
    ObjectsTests.Set(holder, "m_Width", 1f);
    ObjectsTests.Set(holder, "m_AcceptableWidth", 1.5f);
    holder.gameObject.SetActive(true);
    Snapper[] balls = new Snapper[4];
    float[] widths = { 0.5f, 1.2f, 1f, 2f };
    for (int i = 0; i < balls.Length; i++)
    {
      balls[i] = Ball(new Vector3(-4 + 2 * i, 1, 0), "Ball%0" + i);
      ObjectsTests.Set(balls[i].GetComponent<ObjectBottom>(), "m_Width", widths[i]);
    }
    EngineLoop.Step(2);

    for (int i = 0; i < balls.Length; i++)
    {
      Drag(new Vector3(-4 + 2 * i, 1, 0), new Vector3(3, 0.2f, 0));
      EngineLoop.StepSeconds(1);
    }
    Assert.All(new[] { 0, 1, 2 }, i => Assert.Same(holder, balls[i].GetSnapperHolder()));
    Assert.Null(balls[3].GetSnapperHolder());
    Assert.Equal("IdleGround", Model(balls[3]));
    Assert.Same(stack, balls[0].transform.parent);
    Assert.Same(stack, balls[1].transform.parent);
    Assert.Equal(Vector3.zero, balls[1].transform.localScale);
    Assert.Same(holder.GetSnapTransform(0), balls[2].transform.parent);

    Drag(new Vector3(3, 0.5f, 0), new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(1);
    Assert.Null(balls[2].GetSnapperHolder());
    Assert.Same(holder.GetSnapTransform(0), balls[1].transform.parent);
    Assert.Equal(Vector3.one, balls[1].transform.localScale);
    Assert.Equal(1 / 1.2f, holder.GetSnapTransform(0).localScale.x, 3);
    ObjectsTests.NoErrors();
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
    Assert.Equal("ShrinkDestroy", Model(ball));
    EngineLoop.StepSeconds(2);
    Assert.True(ball == null);
    Assert.NotNull(bin.GetComponentInChildren<AudioController>(true));
    ObjectsTests.NoErrors();
  }

  // A closet whose shelves scroll while its button is held; a holder on the shelves draws what it holds cut out.
  [Fact]
  public void AScrollingHolderMovesWhatItHoldsWithTheShelvesAndCutsItOut()
  {
    Boot();
    GameObject closetObject = ObjectsTests.Make("Closet%01", Vector3.zero);
    closetObject.SetActive(false);
    closetObject.AddComponent<StaticObject>();
    Closet closet = closetObject.AddComponent<Closet>();
    Transform shelves = ObjectsTests.Make("Shelves", new Vector3(-2, 0, 0), closetObject.transform).transform;
    foreach (var (field, x, y) in new[] { ("m_LeftBottom", -2f, -1f), ("m_RightTop", 2f, 2f), ("m_Left", -2f, 0f), ("m_Right", 6f, 0f) })
      ObjectsTests.Set(closet, field, ObjectsTests.Make(field, new Vector3(x, y, 0), closetObject.transform).transform);
    ObjectsTests.Set(closet, "m_ScrollTransform", shelves);
    ObjectsTests.Set(closet, "m_ScrollSpeed", 0.1f);
    CameraClipContainer clip = ObjectsTests.Make("Clip", Vector3.zero, closetObject.transform).AddComponent<CameraClipContainer>();
    ObjectsTests.Set(clip, "m_LeftBottom", closetObject.transform.Find("m_LeftBottom"));
    ObjectsTests.Set(clip, "m_RightTop", closetObject.transform.Find("m_RightTop"));
    ObjectsTests.Set(closet, "m_ClipContainer", clip);
    ScrollingSH holder = Holder<ScrollingSH>(new Vector3(3, 0, 0));
    holder.transform.SetParent(shelves, false);
    holder.m_CutOutMaterial = (Material)System.Activator.CreateInstance(typeof(Material), true);
    holder.m_StandardMaterial = (Material)System.Activator.CreateInstance(typeof(Material), true);
    holder.gameObject.SetActive(true);
    GameObject button = ObjectsTests.Make("Button%01", new Vector3(0, -2, 0));
    button.SetActive(false);
    button.AddComponent<StaticObject>();
    button.AddComponent<SVGImporter.SVGRenderer>();
    ObjectsTests.Make("Body", Vector3.zero, button.transform).AddComponent<PhysicsSingleCircle>();
    ScrollWepCloset scroll = button.AddComponent<ScrollWepCloset>();
    scroll.m_Closet = closet;
    scroll.m_Dir = -1;
    closetObject.SetActive(true);
    button.SetActive(true);
    Snapper ball = Ball(new Vector3(-1, 1, 0));
    SpriteRenderer sprite = ball.gameObject.AddComponent<SpriteRenderer>();
    EngineLoop.Step(2);
    Drag(new Vector3(-1, 1, 0), new Vector3(1, 0.2f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(holder, ball.GetSnapperHolder());
    Assert.Same(holder.m_CutOutMaterial, sprite.sharedMaterial);

    EngineLoop.TouchDown(0, ObjectsTests.Screen(new Vector3(0, -2, 0)));
    EngineLoop.StepSeconds(1);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.True(shelves.position.x < -3, shelves.position.ToString());
    Assert.Equal(shelves.position.x + 3, ball.transform.position.x, 3);
    Assert.Same(holder.GetSnapTransform(0), ball.transform.parent);
    ObjectsTests.NoErrors();
  }

  // A holder takes by name or tag only into a free spot, not while a concurrent holder or a holder inside it
  // holds something, not an object that is already held, nor its own carrier; a one-time holder never again.
  [Fact]
  public void AHolderRefusesWhatItsRulesForbid()
  {
    ObjectsTests.Boot();
    SnapperHolder holder = Holder<SnapperHolder>(new Vector3(3, 0, 0));
    SnapperHolder other = Holder<SnapperHolder>(new Vector3(-3, 0, 0), "Holder%02");
    OneTimeSnapperHolder once = Holder<OneTimeSnapperHolder>(new Vector3(0, 3, 0), "Holder%03");
    holder.Parameters().m_SnapTags.Add("Fruit");
    ObjectsTests.Set(holder, "m_ConcurentSnapperHolders", new[] { other });
    SnapperHolder inner = Holder<SnapperHolder>(new Vector3(0, 0, 0), "Holder%04");
    inner.transform.SetParent(holder.transform, false);
    foreach (SnapperHolder h in new[] { holder, other, once, inner })
      h.gameObject.SetActive(true);
    Snapper ball = Ball(new Vector3(-1, -2, 0));
    Snapper pear = Ball(new Vector3(0, -2, 0), "Pear%01");
    Snapper stone = Ball(new Vector3(1, -2, 0), "Stone%01");
    pear.tag = "Fruit";
    SnapperHolder carried = Holder<SnapperHolder>(Vector3.zero, "Holder%05");
    carried.transform.SetParent(stone.transform, false);
    carried.Parameters().m_SnapNames.Add("Stone");
    carried.gameObject.SetActive(true);
    EngineLoop.Step(2);

    Assert.True(holder.CanSnap(ball) && holder.CanSnap(pear));
    Assert.False(holder.CanSnap(stone));
    Assert.False(carried.CanSnap(stone));
    other.Snap(ball);
    Assert.False(holder.CanSnap(pear));
    other.Release(ball);
    inner.Snap(ball);
    Assert.False(holder.CanSnap(pear));
    Assert.False(other.CanSnap(ball));
    inner.Release(ball);
    holder.Snap(ball);
    Assert.False(holder.CanSnap(pear));

    once.Snap(pear);
    once.Release(pear);
    Assert.False(once.CanSnap(pear));
    EngineLoop.StepSeconds(1);
    ObjectsTests.NoErrors();
  }

  // Dropped where two holders meet it goes into the nearer; when that one is full, into the other.
  [Fact]
  public void ADroppedObjectGoesIntoTheNearestHolderThatTakesIt()
  {
    Boot();
    SnapperHolder near = Holder<SnapperHolder>(new Vector3(3, 0, 0));
    SnapperHolder far = Holder<SnapperHolder>(new Vector3(3.6f, 0, 0), "Holder%02");
    near.gameObject.SetActive(true);
    far.gameObject.SetActive(true);
    Snapper first = Ball(new Vector3(-2, 1, 0));
    Snapper second = Ball(new Vector3(-3, 1, 0), "Ball%02");
    EngineLoop.Step(2);

    Drag(new Vector3(-2, 1, 0), new Vector3(3.1f, 0, 0));
    EngineLoop.StepSeconds(1);
    Drag(new Vector3(-3, 1, 0), new Vector3(3.1f, 0, 0));
    EngineLoop.StepSeconds(1);
    Assert.Same(near, first.GetSnapperHolder());
    Assert.Same(far, second.GetSnapperHolder());
    ObjectsTests.NoErrors();
  }

  // The world scene as it loads: a room on the ground holding a recess, and a ball put in it before or after
  // the load (a first load without a save drops the world's dynamic objects).
  private static SecretRecessSH Room(bool before, out GameObject cover, out Snapper ball)
  {
    BootScene.Build();
    GameObject room = new GameObject("Room");
    room.layer = 15;
    room.transform.position = new Vector3(0, -3, 5);
    room.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
    EngineLoop.MoveToScene(room, "Castle");
    SecretRecessSH recess = Holder<SecretRecessSH>(new Vector3(3, 0, 0));
    recess.transform.SetParent(room.transform, false);
    cover = ObjectsTests.Make("Cover", Vector3.zero, recess.transform);
    ObjectsTests.Set(recess, "m_HideTransform", cover.transform);
    recess.gameObject.SetActive(true);
    ball = before ? Ball(new Vector3(-2, 4, -5)) : null;
    ball?.transform.SetParent(room.transform, false);
    EngineLoop.Step(10);
    if (!before)
    {
      ball = Ball(new Vector3(-2, 1, 0));
      ball.transform.SetParent(room.transform, true);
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
    Restart();

    recess = Room(true, out cover, out ball);
    Assert.Same(recess.GetSnapTransform(0), ball.transform.parent);
    Assert.Same(recess, ball.GetSnapperHolder());
    Assert.False(cover.activeSelf);
    Drag(ball.transform.position, new Vector3(-3, 0, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Null(recess.GetAnySnappedSnapper());
    Assert.True(cover.activeSelf);
    ObjectsTests.NoErrors();
  }
}
