/*
 * Play tests for the game's interactive objects: each test builds a small scene, drives touches
 * and frames through EngineLoop, and checks the objects' model states, parents, positions and
 * components. Each test calls Boot first and NoErrors last. Components are configured with Set
 * while their object is still inactive and then activated, so their start-up sees the final
 * values. Two frames are stepped before the first touch. Touch points are world positions passed
 * through Screen. Tappable and Collider build the shared pieces, and Log captures console output
 * around a single call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class ObjectsTests : GameTestBase
{
  [Fact]
  public void DraggedObjectFollowsTheFingerAndFallsToTheGroundWhenReleased()
  {
    // Boot returns the ground transform, which becomes the ball's parent once the ball has fallen.
    Transform ground = Boot();
    StandardDynamicBehaviourModel ball = Ball(new Vector3(0, 1, 0));
    EngineLoop.Step(2);

    // The touch lands exactly on the ball, so one frame later its model is InputDown.
    EngineLoop.TouchDown(0, Screen(new Vector3(0, 1, 0)));
    EngineLoop.Step();
    Assert.Equal("InputDown", ball.GetCurModelType());
    EngineLoop.TouchMove(0, Screen(new Vector3(3, 2, 0)));
    EngineLoop.StepSeconds(1);
    // While it is held, the ball sits under the dragging folder rather than under its ground.
    Assert.True(ball.transform.IsChildOf(DestinationManager.Instance.m_DraggingFolder), ball.transform.GetGameObjectPath());
    // The finger is at (3, 2) and the ball settles 0.6 above it, so the expected point is (3,
    // 2.6), within 0.05.
    Assert.True(Vector2.Distance(new Vector2(3, 2.6f), ball.transform.position) < 0.05f, ball.transform.position.ToString());

    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    // Release first gives PostDrag for one frame, and within a second the ball reaches IdleGround.
    Assert.Equal("PostDrag", ball.GetCurModelType());
    EngineLoop.StepSeconds(1);
    Assert.Equal("IdleGround", ball.GetCurModelType());
    Assert.Same(ground, ball.transform.parent);
    // The ball lands at y = -2.5, the ground height used by the other tests too.
    Assert.True(Mathf.Abs(ball.transform.position.y + 2.5f) < 0.05f, ball.transform.position.ToString());
    // The expected depth is 5 - 0.205 = 4.795, compared to three decimal places.
    Assert.Equal(5f - 0.205f, ball.transform.position.z, 3);
    // The quit runs before NoErrors, so errors raised during shutdown also fail the test.
    EngineLoop.ApplicationQuit();
    NoErrors();
  }

  // A tappable as a scene holds it: kept inactive while its fields are set, a static object with a click body.
  private static T Tappable<T>(string name, Vector3 position, out GameObject go) where T : Component
  {
    // The object is returned inactive, and each caller activates it after setting its fields.
    go = Inactive(name, position);
    go.AddComponent<StaticObject>();
    // The click body is a circle on a child at the object's own origin, so a touch at the object's
    // position reaches it.
    Make("Body", Vector3.zero, go.transform).AddComponent<PhysicsSingleCircle>();
    return go.AddComponent<T>();
  }

  /// <summary>
  /// Adds a named child circle body of type Others at the parent's origin; the door test uses two
  /// of them as its closed and opened colliders.
  /// </summary>
  private static PhysicsBody Collider(GameObject parent, string name)
  {
    PhysicsSingleCircle body = Make(name, Vector3.zero, parent.transform).AddComponent<PhysicsSingleCircle>();
    Set(body, "m_Type", PhysicsBodyType.Others);
    return body;
  }

  [Fact]
  public void DoorsOpenOnATapAndCloseOnTheNext()
  {
    Boot();
    Doors doors = Tappable<Doors>("Door%01", new Vector3(2, 0, 0), out GameObject go);
    PhysicsBody closed = Collider(go, "Closed");
    PhysicsBody opened = Collider(go, "Opened");
    Set(doors, "m_ColliderClosed", closed);
    Set(doors, "m_ColliderOpened", opened);
    Set(doors, "m_TargetAngle", 90f);
    // Activation comes only after both colliders and the target angle are set.
    go.SetActive(true);
    EngineLoop.Step(2);
    // At rest the door counts as closed: only the closed collider is enabled.
    Assert.True(closed.IsEnabled() && !opened.IsEnabled());

    Tap(new Vector3(2, 0, 0));
    EngineLoop.StepSeconds(1);
    Assert.True(doors.IsOn());
    // After one tap and a second of time, the door has turned to the 90 degree target about y,
    // checked to two decimals.
    Assert.Equal(90f, go.transform.localEulerAngles.y, 2);
    Assert.True(opened.IsEnabled() && !closed.IsEnabled());

    Tap(new Vector3(2, 0, 0));
    EngineLoop.StepSeconds(1);
    // The second tap reverses everything: off, angle back to 0, and the closed collider enabled
    // again.
    Assert.False(doors.IsOn());
    Assert.Equal(0f, go.transform.localEulerAngles.y, 2);
    Assert.True(closed.IsEnabled() && !opened.IsEnabled());
    NoErrors();
  }

  // What a door hides is put away out of sight, and shown again it is back where it was.
  [Fact]
  public void HiddenThingsGoBackToTheirPlaceWhenShownAgain()
  {
    Boot();
    GameObject hidden = Inactive("HiddenObjects", Vector3.zero);
    // Hidden things are reparented under this destination, which stands 100 units away on x.
    Set(hidden.AddComponent<HiddenObjects>(), "m_Destination", Make("Away", new Vector3(100, 0, 0)).transform);
    hidden.SetActive(true);
    GameObject shelf = Make("Shelf", new Vector3(3, 0, 0));
    Transform jar = Make("Jar", Vector3.zero, shelf.transform).transform;
    GameObject go = Inactive("Hide", Vector3.zero);
    HideCandidates candidates = go.AddComponent<HideCandidates>();
    Set(candidates, "Transforms", new List<Transform> { jar });
    // The collider list is given as empty.
    Set(candidates, "m_Colliders", new List<Collider2D>());
    go.SetActive(true);
    EngineLoop.Step(2);

    // SetState is called directly, without a tap, and each reparenting is checked at once with no
    // frame stepped.
    candidates.SetState(HideState.NoVisual);
    Assert.Equal("Away", jar.parent.name);
    candidates.SetState(HideState.Normal);
    Assert.Same(shelf.transform, jar.parent);
    NoErrors();
  }

  [Fact]
  public void DrawerSlidesOpenWithItsContentsAndClosesOnTheNextTap()
  {
    Boot();
    Drawer drawer = Tappable<Drawer>("Drawer%01", new Vector3(-2, 0, 0), out GameObject go);
    go.AddComponent<TweenLocalPosition>().enabled = false;
    AudioSource source = go.AddComponent<AudioSource>();
    // HoldParent plays the drawer's contents; it starts hidden and must be shown while the drawer
    // is open.
    GameObject hold = Make("HoldParent", Vector3.zero, go.transform);
    hold.SetActive(false);
    drawer.m_OpenPosition = new Vector3(-2, -1, 0);
    drawer.m_OpenSound = new AudioClip { m_Samples = 44100 };
    go.SetActive(true);
    EngineLoop.Step(2);

    Tap(new Vector3(-2, 0, 0));
    // The sound is assigned and playing in the same frame as the tap, before any step.
    Assert.Same(drawer.m_OpenSound, source.clip);
    Assert.True(source.isPlaying);
    EngineLoop.StepSeconds(2);
    Assert.True(drawer.m_IsOpened && hold.activeSelf);
    // The drawer has no parent, so its local open position equals the world point that the next
    // tap uses.
    Assert.Equal(new Vector3(-2, -1, 0), go.transform.localPosition);

    // Tapped again while it slides in, it slides out again and its contents stay shown.
    Tap(new Vector3(-2, -1, 0));
    EngineLoop.StepSeconds(0.2f);
    // After 0.2 s of closing, the tap goes to wherever the drawer stands at that moment, not to a
    // fixed point.
    Tap(go.transform.position);
    EngineLoop.StepSeconds(2);
    Assert.True(drawer.m_IsOpened && hold.activeSelf);

    Tap(new Vector3(-2, -1, 0));
    EngineLoop.StepSeconds(2);
    // A third tap with no interruption closes it fully: contents hidden, and back at (-2, 0, 0).
    Assert.False(drawer.m_IsOpened || hold.activeSelf);
    Assert.Equal(new Vector3(-2, 0, 0), go.transform.localPosition);
    NoErrors();
  }

  [Fact]
  public void ParticlesAppearWhileTheObjectIsHeldAndGoASecondAfterRelease()
  {
    Boot();
    CreateParticlesOnDown fire = Tappable<CreateParticlesOnDown>("Fire%01", new Vector3(1, 1, 0), out GameObject go);
    // The sparks are made at this child, half a unit above the object.
    Transform at = Make("At", new Vector3(0, 0.5f, 0), go.transform).transform;
    Set(fire, "m_ParticleType", ParticleType.SparksHit);
    Set(fire, "m_ParticlePosition", at);
    go.SetActive(true);
    EngineLoop.Step(2);

    // A press with no movement is enough to create the particle system under At.
    EngineLoop.TouchDown(0, Screen(new Vector3(1, 1, 0)));
    EngineLoop.Step();
    ParticleSystem particles = at.GetComponentInChildren<ParticleSystem>();
    Assert.Equal("SparksHit", particles.name);
    Assert.Equal(at.position, particles.transform.position);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(0.5f);
    // Unity's overloaded == reports a destroyed object as null. That is why these checks compare
    // with null and do not use Assert.Null: the system must still exist at 0.5 s and be destroyed
    // by 1.5 s.
    Assert.True(particles != null);
    EngineLoop.StepSeconds(1f);
    Assert.True(particles == null);
    NoErrors();
  }

  [Fact]
  public void TwoStateObjectPlaysItsAnimationOnEachTapBothWays()
  {
    Boot();
    ClickAnd2StateAnimation chest = Tappable<ClickAnd2StateAnimation>("Chest%01", new Vector3(0, 2, 0), out GameObject go);
    Animation animation = go.AddComponent<Animation>();
    AnimationClip clip = new AnimationClip();
    clip.name = "Open";
    // A half-second clip named Open, driven by the two-state controller that the chest refers to.
    clip.m_Length = 0.5f;
    animation.clip = clip;
    OptiTwoStateAnimationController controller = go.AddComponent<OptiTwoStateAnimationController>();
    Set(controller, "m_Animation", animation);
    Set(chest, "m_Animation", controller);
    Set(chest, "m_OnSound", new SoundType(null));
    Set(chest, "m_OffSound", new SoundType(null));
    go.SetActive(true);
    EngineLoop.Step(2);

    Tap(new Vector3(0, 2, 0));
    EngineLoop.StepSeconds(1);
    Assert.True(chest.IsOn());
    // After one second, longer than the clip, the Open state has played to its end; after the
    // second tap it has run back to the start.
    Assert.True(animation["Open"].normalizedTime > 0.99f, animation["Open"].normalizedTime.ToString());
    Tap(new Vector3(0, 2, 0));
    EngineLoop.StepSeconds(1);
    Assert.False(chest.IsOn());
    Assert.True(animation["Open"].normalizedTime < 0.01f, animation["Open"].normalizedTime.ToString());
    NoErrors();
  }

  [Fact]
  public void TapOnEmptyGroundDoesNothingButADragPansTheCamera()
  {
    Boot();
    StandardDynamicBehaviourModel ball = Ball(new Vector3(4, 1, 0));
    EngineLoop.Step(2);
    // The starting camera position is kept so that any pan can be measured.
    Transform cam = CameraControll.Instance.GetCamera().transform;
    Vector3 start = cam.position;

    // At (0, -2.5), on the ground height, nothing is under the finger.
    Tap(new Vector3(0, -2.5f, 0));
    EngineLoop.StepSeconds(1);
    Assert.Equal(start, cam.position);
    Assert.Equal(new Vector3(4, 1, 0), ball.transform.position);

    EngineLoop.TouchDown(0, Screen(new Vector3(0, -2.5f, 0)));
    EngineLoop.Step();
    // Moving the finger 2 units left over three frames must pan the camera right by more than 1
    // unit, and the ball is untouched.
    EngineLoop.TouchMove(0, Screen(new Vector3(-2, -2.5f, 0)));
    EngineLoop.Step(3);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    Assert.True(cam.position.x > start.x + 1f, cam.position.ToString());
    Assert.Equal(new Vector3(4, 1, 0), ball.transform.position);
    NoErrors();
  }

  [Fact]
  public void CreatorMakesItsObjectsInTurnOnEachTapAndTheFingerDragsTheNewOne()
  {
    Boot();
    GameObject prefabs = Make("Prefabs", Vector3.zero);
    // The prefabs sit under an inactive parent, so they do not act as scene objects themselves.
    prefabs.SetActive(false);
    GameObject apple = Ball(Vector3.zero).gameObject;
    apple.name = "Apple";
    apple.transform.SetParent(prefabs.transform, false);
    GameObject pear = Ball(Vector3.zero).gameObject;
    pear.name = "Pear";
    pear.transform.SetParent(prefabs.transform, false);
    ObjectInstanceCreator creator = Tappable<ObjectInstanceCreator>("Tree%01", new Vector3(-4, 1, 0), out GameObject go);
    // The order of the list sets the order of creation: Apple first, then Pear.
    creator.SetPossibleObjects(new List<GameObject> { apple, pear });
    go.SetActive(true);
    EngineLoop.Step(2);

    EngineLoop.TouchDown(0, Screen(new Vector3(-4, 1, 0)));
    EngineLoop.Step();
    // The press itself creates the new Apple straight into the dragging folder, already InputDown,
    // with an id after '%'.
    DynamicObject made = DestinationManager.Instance.m_DraggingFolder.GetComponentInChildren<DynamicObject>();
    Assert.StartsWith("Apple%", made.GetId());
    Assert.Equal("InputDown", made.GetComponent<BehaviourModelBase>().GetCurModelType());
    EngineLoop.TouchMove(0, Screen(new Vector3(0, 0, 0)));
    EngineLoop.StepSeconds(0.5f);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.Equal("IdleGround", made.GetComponent<BehaviourModelBase>().GetCurModelType());
    // Dragged to (0, 0) and released, the new apple lands with x near 0.
    Assert.True(Mathf.Abs(made.transform.position.x) < 0.05f, made.transform.position.ToString());

    Tap(new Vector3(-4, 1, 0));
    Tap(new Vector3(-4, 1, 0));
    EngineLoop.StepSeconds(1);
    // FindObjectsOfType skips inactive objects, so the prefabs are not counted. The press made
    // Apple and the two taps made Pear, then Apple again, so the sorted base names are Apple,
    // Apple, Pear.
    string[] ids = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<DynamicObject>(), d => d.GetId().Split('%')[0]);
    Array.Sort(ids);
    Assert.Equal(new[] { "Apple", "Apple", "Pear" }, ids);
    NoErrors();
  }

  // A carrot the basket made stays where it is dropped, but dropped back on the basket it shrinks into it and is gone.
  [Fact]
  public void BasketTakesBackTheCarrotItMadeWhenItIsDroppedBackOnIt()
  {
    Boot();
    GameObject prefabs = Make("Prefabs", Vector3.zero);
    prefabs.SetActive(false);
    GameObject carrot = Ball(Vector3.zero, "Carrot", prefabs.transform).gameObject;
    carrot.AddComponent<GravityObject>().m_ParameterObject = ScriptableObject.CreateInstance<DataGravityObject>();
    carrot.AddComponent<BoxCollider2D>();
    carrot.AddComponent<Rigidbody2D>();
    ObjectInstanceCreatorDestroyer basket = Tappable<ObjectInstanceCreatorDestroyer>("Basket%01", new Vector3(-4, 1, 0), out GameObject go);
    // The basket's trigger collider is what a dropped carrot can overlap.
    go.AddComponent<BoxCollider2D>().m_IsTrigger = true;
    basket.SetPossibleObjects(new List<GameObject> { carrot });
    go.SetActive(true);
    EngineLoop.Step(2);

    Drag(new Vector3(-4, 1, 0), new Vector3(2, 1, 0));
    EngineLoop.StepSeconds(1);
    // Dragging from the basket creates the carrot, and the basket tracks it in m_ObjectsCreated.
    GameObject made = basket.m_ObjectsCreated[0];
    Assert.Equal("IdleGround", Model(made.transform));
    Drag(made.transform.position, new Vector3(-4, 0.4f, 0));
    EngineLoop.StepSeconds(0.2f);
    // Dropped back onto the basket at (-4, 0.4), it is visibly shrinking below 0.95 scale after
    // 0.2 s.
    Assert.True(made.transform.localScale.x < 0.95f, made.transform.localScale.ToString());
    EngineLoop.StepSeconds(0.5f);
    Assert.True(made == null);
    // By 0.7 s the carrot is destroyed and removed from the basket's list.
    Assert.Empty(basket.m_ObjectsCreated);
    NoErrors();
  }

  // What the game writes to the log while the action runs.
  private static string Log(Action action)
  {
    // Console output goes to a StringWriter during the call; finally restores the old writer even
    // if the action throws, so later output is not captured.
    TextWriter console = Console.Out;
    StringWriter log = new StringWriter();
    Console.SetOut(log);
    try
    {
      action();
    }
    finally
    {
      Console.SetOut(console);
    }
    return log.ToString();
  }

  [Fact]
  public void ValidityTestsReportFaultyObjectsAndRuntimeFixGivesNamesAnId()
  {
    Boot();
    // A correctly built ball that must appear in no report.
    Ball(new Vector3(3, 1, 0));
    GameObject capsule = Make("Rope%01", new Vector3(-3, 1, 0));
    capsule.AddComponent<StaticObject>();
    // A capsule whose end points are not set, which DoTest must report.
    capsule.AddComponent<PhysicsCapsule>();
    // An interactable component on an object with no object base.
    Make("Lamp", new Vector3(0, 3, 0)).AddComponent<PlayAnimationOnceOnDown>();
    GameObject cup = Ball(new Vector3(-1, 1, 0)).gameObject;
    // A name with a non-ASCII letter and no '%' id.
    cup.name = "Puodelis_ž";
    EngineLoop.Step(2);
    ObjectValidityTests tests = new ObjectValidityTests();

    string log = Log(tests.DoTest);
    Assert.Contains("Physics capsule a or b == nullRope%01", log);
    Assert.Contains("Interactable object on Lamp   Lamp has no object base", log);
    Assert.DoesNotContain("Ball%01", log);

    log = Log(tests.RuntimeFix);
    // RuntimeFix replaces the letter with a plain z and appends an id after '%'; the ball's valid
    // name is left alone.
    Assert.StartsWith("Puodelis_z%", cup.name);
    Assert.Contains("Name fix Puodelis_ž to " + cup.name, log);
    Assert.DoesNotContain("Name fix Ball%01", log);
    // The renamed object can be found in the registry under its new name.
    Assert.NotNull(RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().GetObjectByKey(cup.name));

    // Called only to check that it raises no errors.
    tests.RefreshAllPhysicBodies();
    NoErrors();
  }

  // Over the shelf it lands on the shelf; beside it, on the floor; below every ground it goes up to the
  // nearest; a box on another layer is not ground, nor the object's own ground (others may be put on it);
  // a shelf that redirects gives its holder as the parent.
  [Theory]
  [InlineData(0f, 2f, "Shelf", 0.1f)]
  [InlineData(3f, -4f, "Ground", -2.5f)]
  [InlineData(-3f, 2f, "Ground", -2.5f)]
  [InlineData(5f, 2f, "Holder", 0.1f)]
  public void ReleasedObjectLandsOnTheFirstGroundBelowItsBottom(float x, float y, string parent, float landY)
  {
    Boot();
    // Three 2 by 0.2 boxes at z = 3: Shelf and Ledge on layer 15, and Box on layer 0.
    foreach (var (name, at, layer) in new[] { ("Shelf", 0f, 15), ("Box", -3f, 0), ("Ledge", 5f, 15) })
    {
      GameObject box = Make(name, new Vector3(at, 0, 3));
      box.layer = layer;
      box.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
    }
    GameObject holder = Make("Holder", new Vector3(5, 0, 2));
    // Ledge redirects the parent it gives to Holder.
    GameObject.Find("Ledge").AddComponent<GravityParentRedirect>().m_RedirectTransform = holder.transform;
    StandardDynamicBehaviourModel ball = Ball(new Vector3(x, y + 0.5f, 0));
    // The ball's centre is 0.5 above (x, y), and its bottom offset of -0.5 puts its bottom exactly
    // at (x, y).
    ball.GetComponent<ObjectBottom>().SetOffset(new Vector3(0, -0.5f, 0));
    GameObject top = Make("Top", Vector3.zero, ball.transform);
    top.layer = 15;
    // A layer 15 collider on the ball itself acts as its own ground for other objects, and must be
    // ignored here.
    top.AddComponent<BoxCollider2D>();
    EngineLoop.Step(2);

    Tap(new Vector3(x, y + 0.5f, 0));
    EngineLoop.StepSeconds(1.5f);
    Assert.Equal("IdleGround", ball.GetCurModelType());
    Assert.Equal(parent, ball.transform.parent.name);
    // The bottom is the position's y minus 0.5. Take (0, 2): it lands on Shelf's top at 0 + 0.1.
    // Take (3, -4): it is below every ground and rises to Ground at -2.5. Take (-3, 2): Box is on
    // layer 0, so it falls past it to -2.5. Take (5, 2): it lands on Ledge at 0.1 but takes Holder
    // as its parent.
    Assert.True(Mathf.Abs(ball.transform.position.y - 0.5f - landY) < 0.05f, ball.transform.position.ToString());
    NoErrors();
  }

  // Of the objects under the finger only the nearest acts; an interaction block in front stops them all.
  [Fact]
  public void TapReachesOnlyTheNearestObjectAndNothingBehindABlock()
  {
    Boot();
    Simple2StateObjectWithActionDown back = Tappable<Simple2StateObjectWithActionDown>("Back%01", new Vector3(1, 0, 1), out GameObject b);
    // Front is at z = -1 and back at z = 1, so the lower z is the nearer one.
    Simple2StateObjectWithActionDown front = Tappable<Simple2StateObjectWithActionDown>("Front%01", new Vector3(1, 0, -1), out GameObject f);
    b.SetActive(true);
    f.SetActive(true);
    EngineLoop.Step(2);

    Tap(new Vector3(1, 0, 0));
    Assert.True(front.IsOn());
    Assert.False(back.IsOn());

    PhysicsBody block = Make("Glass", new Vector3(1, 0, -2)).AddComponent<PhysicsSingleCircle>();
    // The block sits at z = -2, in front of both objects at the same x and y.
    Set(block, "m_Type", PhysicsBodyType.InteractionBlock);
    EngineLoop.Step(2);
    Tap(new Vector3(1, 0, 0));
    // Front is still on after a second tap, so this tap reached neither object.
    Assert.True(front.IsOn());
    Assert.False(back.IsOn());

    // Moved to z = 0, between the two, the block no longer covers front: the tap turns front off,
    // and back stays off.
    block.transform.position = new Vector3(1, 0, 0);
    Tap(new Vector3(1, 0, 0));
    Assert.False(front.IsOn());
    Assert.False(back.IsOn());
    NoErrors();
  }

  // A finger past the tenth is passed over without losing the fingers after it. While one finger holds an
  // object a second finger cannot take it (it pans the camera, the object stays under the first finger); when
  // the game turns input off the held object is let go at once and lies on the ground.
  [Fact]
  public void HeldObjectStaysWithItsFingerAndIsDroppedWhenInputIsTurnedOff()
  {
    Transform ground = Boot();
    StandardDynamicBehaviourModel ball = Ball(new Vector3(0, 1, 0));
    EngineLoop.Step(2);
    // Finger 10 goes down away from the ball and is lifted later, while finger 0 keeps the ball.
    EngineLoop.TouchDown(10, Screen(new Vector3(-3, 2, 0)));
    EngineLoop.TouchDown(0, Screen(new Vector3(0, 1, 0)));
    EngineLoop.Step();
    Assert.Equal("InputDown", ball.GetCurModelType());
    EngineLoop.TouchUp(10);
    EngineLoop.Step();
    // The model instance that holds the ball, compared by reference below.
    PlacementModelBase held = ball.GetCurModel();

    EngineLoop.TouchDown(1, Screen(new Vector3(0, 1, 0)));
    EngineLoop.Step();
    EngineLoop.TouchMove(1, Screen(new Vector3(-3, 1, 0)));
    EngineLoop.StepSeconds(0.5f);
    // Finger 1 presses the ball and moves, but the same model still holds it.
    Assert.Same(held, ball.GetCurModel());
    Vector3 cam = CameraControll.Instance.GetCamera().transform.position;
    // The camera pans right past x = 1, and the ball's x follows the camera, so it stays under
    // finger 0's screen point.
    Assert.True(cam.x > 1f && Mathf.Abs(ball.transform.position.x - cam.x) < 0.05f, cam + " " + ball.transform.position);

    // No frame is stepped: turning input off drops the ball to the ground within the call itself.
    InputProcess.Instance.EnableInputs(false);
    Assert.Equal("IdleGround", ball.GetCurModelType());
    Assert.Same(ground, ball.transform.parent);
    Assert.True(Mathf.Abs(ball.transform.position.y + 2.5f) < 0.05f, ball.transform.position.ToString());
    NoErrors();
  }

  [Fact]
  public void AnObjectWithAColliderButNoRigidbodyIsOrderedInsideItsFloor()
  {
    Boot();
    Rect floor = CameraControll.CallGetFloorRect(0);
    // A 1 by 1 box whose centre is only 0.1 inside the right edge of floor 0, so half of it sticks
    // out.
    GameObject box = Make("Box", new Vector3(floor.xMax - 0.1f, 1, 0));
    box.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
    box.AddComponent<ObjectBottom>();
    box.AddComponent<OrderedObject>().m_CanOrder = true;
    // A single frame is enough for the ordering.
    EngineLoop.Step();
    // Pulled in by half its width from the floor's right edge; deeper the further right and lower it stands.
    Assert.Equal(19.5f, box.transform.position.x, 3);
    Assert.Equal(-13.875f, box.transform.position.z, 3);
    NoErrors();
  }

  [Fact]
  public void AJumpyInSnapCarriesTheObjectIntoItsSpot()
  {
    Boot();
    StandardDynamicBehaviourModel ball = Ball(new Vector3(0, 1, 0));
    Transform pot = Make("Pot", new Vector3(3, -1, 0)).transform;
    EngineLoop.Step(2);
    bool done = false;
    // The placement model is created directly by name, not through any touch.
    ball.CreatePlacementModel("SnapJumpIn", string.Empty,
      new StandardSnapJumpyInPlacementModelParams(pot, new Vector3(0, 0.5f, 0), Vector3.zero, Vector3.one, () => done = true, 1));
    EngineLoop.StepSeconds(1);
    // The completion callback has run within one second.
    Assert.True(done);
    Assert.Same(pot, ball.transform.parent);
    // The pot is at (3, -1, 0), and the offset of 0.5 up gives (3, -0.5, 0); the pot becomes the
    // parent.
    Assert.Equal(new Vector3(3, -0.5f, 0), ball.transform.position);
    NoErrors();
  }
}
