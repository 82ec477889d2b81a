/*
 * Checks the scene's interactive machines (torch, gates, fireplace, laser, clouds, flyers, spider,
 * spear, ship, catapult, swing, trampoline, cannon) by building small object graphs in code and
 * driving them with simulated touches and frame steps. Each test boots a scene, wires private
 * fields by name, and steps a few frames so the components start before any input. It then reads
 * transforms, animation progress, particle emission and the object's saved state. Private helpers
 * build the objects that several tests share, and most tests end with NoErrors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class MachinesTests : GameTestBase
{
  /// <summary>
  /// Compares positions within 0.01 world units, because the movement here is simulated frame by
  /// frame and never lands exactly; the message shows both vectors when it fails.
  /// </summary>
  private static void Near(Vector3 expected, Vector3 actual)
  {
    Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
  }

  [Fact]
  public void TorchLightsOnATouchAndGoesOutOnTheNext()
  {
    Boot();
    Torch torch = Make<Torch>("Torch", new Vector3(1, 1, 0));
    Make<PhysicsSingleCircle>("Body", Vector3.zero, torch.transform);
    Transform glow = Make<Transform>("Glow", Vector3.zero, torch.transform);
    glow.localScale = Vector3.zero;
    ParticleSystem flames = Make<ParticleSystem>("Flames", Vector3.zero, torch.transform);
    ParticleSystem smoke = Make<ParticleSystem>("GoOutParticle", Vector3.zero, torch.transform);
    Set(torch, "m_GlowParent", glow);
    EngineLoop.Step(2);

    // The tap lands on the torch's Body circle at (1,1,0); one second of frames lets the glow grow
    // from the zero scale set above to full size.
    Tap(new Vector3(1, 1, 0));
    EngineLoop.StepSeconds(1);
    Assert.Equal(Vector3.one, glow.localScale);
    Assert.True(flames.emission.enabled);
    // A lit torch has a TorchMicroSaveData to save; after the second tap GetState returns null, so
    // an unlit torch saves nothing.
    Assert.IsType<TorchMicroSaveData>(torch.GetState());

    Tap(new Vector3(1, 1, 0));
    EngineLoop.StepSeconds(1);
    Assert.Equal(Vector3.zero, glow.localScale);
    Assert.False(flames.emission.enabled);
    Assert.True(smoke.isPlaying);
    Assert.Null(torch.GetState());
    NoErrors();
  }

  /// <summary>
  /// Presses finger 0 at the screen point of a world position, keeps it down for the given time,
  /// then lifts it. The extra frame after TouchUp lets the release be handled before the caller
  /// reads any state.
  /// </summary>
  private static void Hold(Vector3 world, float seconds)
  {
    EngineLoop.TouchDown(0, Screen(world));
    EngineLoop.StepSeconds(seconds);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  /// <summary>
  /// Builds a gate at (-2,0,0) with a touch circle and an Animator that is given to the gate with
  /// speed 1 and the state name "Open". Two gates made by this helper share that position, so one
  /// tap point reaches either of them.
  /// </summary>
  private static CastleGate MakeGate(out Animator animator)
  {
    CastleGate gate = Make<CastleGate>("Gate", new Vector3(-2, 0, 0));
    Make<PhysicsSingleCircle>("Body", Vector3.zero, gate.transform);
    animator = gate.gameObject.AddComponent<Animator>();
    // With speed 0 the clip does not advance by itself, so the progress the tests read is the
    // clip's position after the taps and holds.
    animator.speed = 0f;
    Set(gate, "m_Animator", animator);
    Set(gate, "m_AnimationSpeed", 1f);
    Set(gate, "m_AnimationStateName", "Open");
    return gate;
  }

  [Fact]
  public void CastleGateOpensWhileHeldAndKeepsItsState()
  {
    Boot();
    Animator animator;
    CastleGate gate = MakeGate(out animator);
    EngineLoop.Step(2);

    // Holding for half a second moves the clip to roughly its middle; the test accepts 0.4 to 0.6
    // of normalized time.
    Hold(new Vector3(-2, 0, 0), 0.5f);
    float half = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    Assert.InRange(half, 0.4f, 0.6f);
    Hold(new Vector3(-2, 0, 0), 1f);
    CastleGateMicroSaveData state = (CastleGateMicroSaveData)gate.GetState();
    // After a hold that runs the clip to its end, the saved direction is -1, so the next hold runs
    // the gate the other way.
    Assert.Equal(-1, state.Dir);
    // The one-second hold goes past the end, yet the clip stops at 0.999 instead of wrapping.
    Assert.Equal(0.999f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);

    // a second gate given the saved state stands open and closes on the next hold
    Animator other;
    CastleGate copy = MakeGate(out other);
    EngineLoop.Step(2);
    // Applying the saved state puts the second gate's clip at the same 0.999, that is, fully open.
    copy.ApplyState(state);
    Assert.Equal(0.999f, other.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
    // Both gates sit at (-2,0,0), so the first one is switched off and the next hold reaches only
    // the copy.
    gate.gameObject.SetActive(false);
    Hold(new Vector3(-2, 0, 0), 0.5f);
    // Half a second of holding brings the copy back to about the middle, which means it closes and
    // does not open further.
    Assert.InRange(other.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.4f, 0.6f);
    NoErrors();
  }

  [Fact]
  public void FireplaceBurnsALogDroppedOnItAndGoesOutLevelByLevel()
  {
    Boot();
    Fireplace fire = Make<Fireplace>("Fireplace", new Vector3(3, 0, 0));
    // The fireplace's body is a StaticInteraction circle at (3,0,0), the point where the log is
    // dropped below.
    Set(Make<PhysicsSingleCircle>("Body", Vector3.zero, fire.transform), "m_Type", PhysicsBodyType.StaticInteraction);
    ParticleSystem main = Make<ParticleSystem>("Fire", Vector3.zero, fire.transform);
    Set(fire, "m_MainFire", main);
    Set(fire, "m_Sparks", Make<ParticleSystem>("Sparks", Vector3.zero, fire.transform));
    DynamicObject log = MakeDynamic("Log", new Vector3(0, 0, 0), PhysicsBodyType.StaticInteraction);
    log.tag = "Malka";
    EngineLoop.Step(2);
    Assert.False(main.emission.enabled);

    // Drags the log from the origin onto the fireplace over 20 steps and releases it there.
    Drag(new Vector3(0, 0, 0), new Vector3(3, 0, 0), 0, 20);
    EngineLoop.StepSeconds(2);
    // Unity's overloaded equality reports a destroyed object as null, so this checks that the fire
    // used up the log.
    Assert.True(log == null);
    Assert.True(main.emission.enabled);
    // Burning one log puts the fireplace at level 2 in its saved state.
    Assert.Equal(2, ((FirePlaceMicroSaveData)fire.GetState()).Level);

    // Ten seconds later the fire has gone out, and GetState returns null, just as an unlit torch
    // does.
    EngineLoop.StepSeconds(10);
    Assert.False(main.emission.enabled);
    Assert.Null(fire.GetState());
    NoErrors();
  }

  [Fact]
  public void TheLaserFollowsTheFingerWithinReachOfItsStandAndShinesWhileHeld()
  {
    Boot();
    GameObject stand = new GameObject("Stand");
    // The laser is a child of the stand and sits one unit to the stand's right; it stays inactive
    // until every field has been set.
    GameObject laserObject = Inactive("Laser", new Vector3(1, 0, 0), stand.transform);
    laserObject.AddComponent<LaserBehaviourModel>();
    LaserController laser = laserObject.AddComponent<LaserController>();
    Make<PhysicsSingleCircle>("Body", Vector3.zero, laser.transform);
    Set(laser, "m_IK", laserObject.AddComponent<SimpleCCD>());
    Set(laser, "m_LaserHead", Make<Transform>("Head", Vector3.zero, laser.transform));
    Set(laser, "m_LookPosition", Make<Transform>("Look", new Vector3(0, -1, 0), laser.transform));
    LineRenderer beam = laserObject.AddComponent<LineRenderer>();
    // The beam starts off, so beam.enabled below shows only what the laser does while a finger
    // holds it.
    beam.enabled = false;
    Set(laser, "m_LaserBeam", beam);
    Set(laser, "m_Particles", Make<ParticleSystem>("Particles", Vector3.zero, laser.transform));
    DiamondSnapperHolder table = Make<DiamondSnapperHolder>("Table", new Vector3(0, -3, 0));
    Set(table, "m_SnapTransforms", new List<Transform> { Make<Transform>("Place", Vector3.zero, table.transform) });
    Set(laser, "m_Table", table);
    Set(laser, "m_Animation", laserObject.AddComponent<Animation>());
    // Switching the object on after the wiring means Unity's Awake and OnEnable see the fields
    // already assigned.
    laserObject.SetActive(true);
    EngineLoop.Step(2);

    EngineLoop.TouchDown(0, Screen(new Vector3(1, 0, 0)));
    EngineLoop.Step();
    EngineLoop.TouchMove(0, Screen(new Vector3(1, 1, 0)));
    EngineLoop.Step(30);
    Assert.True(beam.enabled);
    // (1,1,0) is about 1.41 from the stand at the origin, so the laser reaches the finger.
    Near(new Vector3(1, 1, 0), laser.transform.position);
    EngineLoop.TouchMove(0, Screen(new Vector3(6, 0, 0)));
    EngineLoop.Step(30);
    // The finger moves to (6,0,0), but the laser stops at (2,0,0), two units from the stand, which
    // is the reach this setup allows.
    Near(new Vector3(2, 0, 0), laser.transform.position);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();

    Assert.False(beam.enabled);
    // On release the laser is back under the stand, and its saved Vector3 state holds the last
    // position, (2,0,0).
    Assert.Equal(stand.transform, laser.transform.parent);
    Near(new Vector3(2, 0, 0), ((Vector3MicroSaveData)laser.GetState()).ValueV);
    NoErrors();
  }

  [Fact]
  public void CloudsDriftLeftAndComeBackFromTheRight()
  {
    Boot();
    GameObject sky = Inactive("Sky", Vector3.zero);
    CloudsMover mover = sky.AddComponent<CloudsMover>();
    SpriteRenderer cloud = Make<SpriteRenderer>("Cloud", new Vector3(-4, 2, 0), sky.transform);
    // A speed of 2 with bounds L at -5 and R at 5 means a cloud starting at x = -4 should cover
    // about 0.5 in 0.25 s.
    Set(mover, "m_Speed", 2f);
    Set(mover, "m_Renderers", new List<Renderer> { cloud });
    Set(mover, "m_L", Make<Transform>("L", new Vector3(-5, 0, 0), sky.transform));
    Set(mover, "m_R", Make<Transform>("R", new Vector3(5, 0, 0), sky.transform));
    sky.SetActive(true);
    EngineLoop.Step(2);

    float x = cloud.transform.position.x;
    EngineLoop.StepSeconds(0.25f);
    // Expected: -4 - 0.5 = -4.5, checked with a margin of 0.2 either way.
    Assert.InRange(cloud.transform.position.x, x - 0.7f, x - 0.3f);
    EngineLoop.StepSeconds(1f);
    // One more second adds about 2 units to the left, which would take the cloud to -6.5, past L
    // at -5. It must therefore have been put back near R, which the range 2.5 to 5.5 checks.
    Assert.InRange(cloud.transform.position.x, 2.5f, 5.5f);
    // Only x changes; the cloud keeps its height of 2.
    Assert.Equal(2f, cloud.transform.position.y);
    NoErrors();
  }

  private static RandomZigZagEntity MakeFlyer(out RandomZigZagFlyHub hub)
  {
    GameObject hubObject = Inactive("Flyers", Vector3.zero);
    hub = hubObject.AddComponent<RandomZigZagFlyHub>();
    // The zone is a capsule from (-3,0,0) to (3,0,0) with radius 1, so it covers x from -4 to 4
    // and y from -1 to 1.
    PhysicsCapsule zone = Make<PhysicsCapsule>("Zone", Vector3.zero, hubObject.transform);
    Set(zone, "m_A", Make<Transform>("A", new Vector3(-3, 0, 0), hubObject.transform));
    Set(zone, "m_B", Make<Transform>("B", new Vector3(3, 0, 0), hubObject.transform));
    Set(zone, "m_Radius", 1f);
    Set(hub, "m_PhysicsBody", zone);
    Set(hub, "m_InitialyAlpha1", true);
    RandomZigZagEntity flyer = Make<RandomZigZagEntity>("Flyer", Vector3.zero, hubObject.transform);
    flyer.m_Speed = 0.01f;
    flyer.m_InertionV = 0.5f;
    flyer.m_InertionNormalization = 0.02f;
    flyer.m_IterationsChangeTime = 120;
    flyer.m_Pow = 4;
    Make<SpriteRenderer>("Sprite", Vector3.zero, flyer.transform);
    hubObject.SetActive(true);
    return flyer;
  }

  [Fact]
  public void ZigZagFlyersWanderInsideTheirZoneAndStopWhenTheHubFadesOut()
  {
    Boot();
    RandomZigZagFlyHub hub;
    RandomZigZagEntity flyer = MakeFlyer(out hub);
    EngineLoop.Step(2);

    float travelled = 0f;
    Vector3 last = flyer.transform.position;
    // Over 600 frames the flyer must move, and it must never leave the capsule's extent plus a
    // half-unit margin on each side.
    for (int i = 0; i < 600; i++)
    {
      EngineLoop.Step();
      travelled += Vector3.Distance(last, flyer.transform.position);
      last = flyer.transform.position;
      Assert.InRange(last.x, -4.5f, 4.5f);
      Assert.InRange(last.y, -1.5f, 1.5f);
    }
    // A total path longer than 3 units shows the flyer really wanders and does not just hover in
    // place.
    Assert.True(travelled > 3f, "travelled " + travelled);

    // Switching the hub off fades the flyer's sprite to alpha 0 within a second; a second more
    // without movement shows it has stopped.
    hub.Enable(false, "Test");
    EngineLoop.StepSeconds(1);
    Assert.Equal(0f, flyer.GetComponentInChildren<SpriteRenderer>().color.a);
    last = flyer.transform.position;
    EngineLoop.StepSeconds(1);
    Near(last, flyer.transform.position);
    NoErrors();
  }

  [Fact]
  public void ASpiderPulledAwayStretchesItsThreadAndReturnsToHang()
  {
    Boot();
    GameObject anchor = new GameObject("Anchor");
    anchor.transform.position = new Vector3(0, 2, 0);
    // The spider hangs at the anchor's origin, (0,2,0) in the world, which is where the drag below
    // starts.
    SpiderDynamicBehaviourModel spider = Make<SpiderDynamicBehaviourModel>("Spider", Vector3.zero, anchor.transform);
    Make<PhysicsSingleCircle>("Body", Vector3.zero, spider.transform);
    EngineLoop.Step(2);

    EngineLoop.TouchDown(0, Screen(new Vector3(0, 2, 0)));
    EngineLoop.Step();
    EngineLoop.TouchMove(0, Screen(new Vector3(6, 2, 0)));
    EngineLoop.Step(30);
    // The finger ends at x = 6, but the spider settles near 4, so the thread stretches only so
    // far.
    Assert.InRange(spider.transform.position.x, 3.9f, 4.1f);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    // On release the spider is a child of its anchor again and is on its way back in the return
    // model.
    Assert.Equal(anchor.transform, spider.transform.parent);
    Assert.IsType<SpiderReturnPlacementModel>(spider.GetCurModel());

    EngineLoop.StepSeconds(1);
    Assert.IsType<SpiderIdlePlacementModel>(spider.GetCurModel());
    // A second later it is idle and centred under the anchor in x.
    Assert.Equal(0f, spider.transform.localPosition.x, 3);
    float low = 0f;
    // While idle it bobs between its hanging point and one unit below it; over 120 frames it must
    // dip below -0.9 at least once.
    for (int i = 0; i < 120; i++)
    {
      EngineLoop.Step();
      low = Mathf.Min(low, spider.transform.localPosition.y);
      Assert.InRange(spider.transform.localPosition.y, -1.001f, 0.001f);
    }
    Assert.True(low < -0.9f, "lowest " + low);
    NoErrors();
  }

  [Fact]
  public void AThrownSpearFliesAlongItsPointDipsAndIsGoneAfterFiveSeconds()
  {
    Boot();
    DynamicObject spear = Make<DynamicObject>("Spear", new Vector3(0, 0, 0));
    SpearBehaviourModel model = spear.gameObject.AddComponent<SpearBehaviourModel>();
    PhysicsSingleCircle body = Make<PhysicsSingleCircle>("Body", Vector3.zero, spear.transform);
    // The spear starts turned to 300 degrees about z, and its flight is checked against that
    // angle.
    spear.transform.eulerAngles = new Vector3(0, 0, 300);
    EngineLoop.Step(2);

    // This switches the spear straight into its flying model without a throw gesture; its body is
    // off during the flight.
    model.CreatePlacementModel("SpearFly", string.Empty);
    Assert.False(body.IsEnabled());
    EngineLoop.StepSeconds(0.5f);
    Vector3 p1 = spear.transform.position;
    // After half a second the spear is right of 3 and above 1.
    Assert.True(p1.x > 3f && p1.y > 1f, p1.ToString());
    EngineLoop.StepSeconds(1f);
    Vector3 p2 = spear.transform.position;
    // After another second its nose has turned down by more than 25 degrees.
    Assert.True(spear.transform.eulerAngles.z < 300f - 25f, spear.transform.eulerAngles.ToString());
    // The slope from p1 to p2 is lower than the slope from the start to p1, so the path bends
    // downward.
    Assert.True((p2.y - p1.y) / (p2.x - p1.x) < p1.y / p1.x);
    // While flying, the spear refuses to be locked by another session.
    Assert.False(model.LockBySession("Other"));

    // 0.5 + 1 + 4 = 5.5 seconds after launch, the spear has been destroyed.
    EngineLoop.StepSeconds(4f);
    Assert.True(spear == null);
    NoErrors();
  }

  private static OptiTwoStateAnimationController TwoState(string name, Transform parent)
  {
    // Builds an inactive child with a one-second clip named after the object and a two-state
    // controller that uses it, then switches the child on.
    GameObject go = Inactive(name, Vector3.zero, parent);
    Animation animation = go.AddComponent<Animation>();
    animation.m_Animation = new AnimationClip { name = name, m_Length = 1f };
    OptiTwoStateAnimationController controller = go.AddComponent<OptiTwoStateAnimationController>();
    Set(controller, "m_Animation", animation);
    go.SetActive(true);
    return controller;
  }

  private static ShipDynamicBehaviourModel MakeShip(out ShipMoving moving)
  {
    GameObject go = Inactive("Ship", new Vector3(0, 0, 0));
    ShipDynamicBehaviourModel ship = go.AddComponent<ShipDynamicBehaviourModel>();
    // The ship leaves to its right, and once out it stops at x = 10 or beyond.
    Set(ship, "m_RightDirection", true);
    Set(ship, "m_OutDistance", 10f);
    moving = go.AddComponent<ShipMoving>();
    Make<PhysicsSingleCircle>("Body", Vector3.zero, go.transform);
    Set(moving, "m_Sails", TwoState("Sails", go.transform));
    Set(moving, "m_Anchor", TwoState("Anchor", go.transform));
    Set(moving, "m_SailsOff", Make<Transform>("SailsOff", Vector3.zero, go.transform));
    Set(moving, "m_SailsOn", Make<Transform>("SailsOn", Vector3.zero, go.transform));
    go.SetActive(true);
    return ship;
  }

  [Fact]
  public void AShipDraggedALittleSailsBackAndDraggedFarSailsOutOfTheWorld()
  {
    Boot();
    ShipMoving moving;
    ShipDynamicBehaviourModel ship = MakeShip(out moving);
    EngineLoop.Step(2);

    // A short drag to the right sets the ship sailing back in; after 8 seconds its model is
    // cleared and it is back at x = 0.
    Drag(new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0, 20);
    Assert.True(ship.transform.position.x > 0.5f);
    Assert.IsType<ShipSailInPlacementModel>(ship.GetCurModel());
    EngineLoop.StepSeconds(8);
    Assert.Null(ship.GetCurModel());
    Assert.Equal(0f, ship.transform.position.x, 1);

    // dragged to the left it stays: the ship only leaves to its own side
    Drag(new Vector3(0, 0, 0), new Vector3(-2, 0, 0), 0, 20);
    Assert.Equal(0f, ship.transform.position.x, 1);
    EngineLoop.StepSeconds(8);

    // A two-unit drag to the right is far enough to send the ship out. After 10 seconds it has
    // stopped at m_OutDistance or further.
    Drag(new Vector3(0, 0, 0), new Vector3(2, 0, 0), 0, 20);
    Assert.IsType<ShipSailOutPlacementModel>(ship.GetCurModel());
    EngineLoop.StepSeconds(10);
    Assert.Null(ship.GetCurModel());
    Assert.True(ship.transform.position.x >= 10f, ship.transform.position.ToString());

    // SailIn brings a ship that has left back to its starting point.
    moving.SailIn(true);
    EngineLoop.StepSeconds(20);
    Assert.Equal(0f, ship.transform.position.x, 1);
    NoErrors();
  }

  // The world scene as it loads: a room on the ground with a catapult whose bucket takes stones, and a stone
  // put in the room before or after the load (a first load without a save drops the world's dynamic objects).
  private static CatapultSnapperHolder Catapult(bool before, out Animator animator, out DynamicObject stone)
  {
    // The intro is turned off so the world scene loads straight away.
    BootScene.Build(app => app.Intro = false);
    Transform room = Room(true);
    GameObject catapult = Inactive("Catapult%01", new Vector3(4, 3, -5), room);
    catapult.AddComponent<StaticObject>();
    animator = catapult.AddComponent<Animator>();
    GameObject bucket = Make("Bucket", Vector3.zero, Make("Arm", Vector3.zero, catapult.transform).transform);
    CatapultSnapperHolder holder = Takes(bucket.AddComponent<CatapultSnapperHolder>(), "Stone", "Place", Vector3.zero);
    catapult.SetActive(true);
    // With before false, ten frames run before the stone exists, so the stone arrives after the
    // load, just as a player's stone would.
    if (!before)
      EngineLoop.Step(10);
    stone = MakeDynamic("Stone%01", new Vector3(0, 3, -5), PhysicsBodyType.Snapper, false);
    // Passing false keeps the given values as local ones, so the stone sits at (0,3,-5) inside the
    // room.
    stone.transform.SetParent(room, false);
    stone.gameObject.AddComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    stone.gameObject.AddComponent<BlazingStone>();
    stone.gameObject.AddComponent<BallisticMotion>().enabled = false;
    stone.gameObject.AddComponent<BoxCollider2D>();
    stone.gameObject.SetActive(true);
    EngineLoop.Step(10);
    return holder;
  }

  // A stone that the player puts in the catapult is thrown a second later; one that a load puts back in the
  // bucket stays there until the catapult fires.
  [Fact]
  public void ACatapultLoadedWithAStoneFiresItAlongAParabola()
  {
    Animator animator;
    DynamicObject stone;
    CatapultSnapperHolder holder = Catapult(false, out animator, out stone);
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0, 20);
    EngineLoop.StepSeconds(0.5f);
    // Half a second after the drag, the stone's grandparent is the bucket's holder, and the
    // catapult has not fired yet.
    Assert.Equal(holder.transform, stone.transform.parent.parent);
    Assert.False(animator.GetBool("Fire"));
    EngineLoop.StepSeconds(1f);
    // A second later the Fire flag is set.
    Assert.True(animator.GetBool("Fire"));
    Restart();

    // This time the stone exists before the first frames run, so the load puts it in the bucket;
    // 1.5 seconds later Fire is still not set.
    holder = Catapult(true, out animator, out stone);
    Assert.Equal(holder.transform, stone.transform.parent.parent);
    EngineLoop.StepSeconds(1.5f);
    Assert.False(animator.GetBool("Fire"));

    // the fire state of the catapult's animator throws the stone a fifth into the swing
    animator.Play("Fire", 0, 0.3f);
    // The fire behaviour is run once by hand for that frame, which releases the stone from the
    // holder.
    new CatapultFireStateBehavior().OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
    Assert.Null(holder.GetAnySnappedSnapper());
    Vector3 start = stone.transform.position;
    EngineLoop.StepSeconds(1f);
    Vector3 flown = stone.transform.position - start;
    // In one second the stone flies about 12 to 12.6 units left and 3.4 to 4 units up from where
    // it left the bucket.
    Assert.InRange(flown.x, -12.6f, -12f);
    Assert.InRange(flown.y, 3.4f, 4f);
    EngineLoop.StepSeconds(3.5f);
    // 3.5 seconds later the stone has been destroyed.
    Assert.True(stone == null);
    NoErrors();
  }

  // A holder for characters on a static object, taking snappers named "Kid".
  private static T MakeSeat<T>(string name, Vector3 position) where T : SnapperHolder
  {
    // Built inactive and on a StaticObject, so the caller can add its own parts before switching
    // it on.
    GameObject go = Inactive(name, position);
    go.AddComponent<StaticObject>();
    return Takes(go.AddComponent<T>(), "Kid", "Seat", Vector3.zero, ScriptableObject.CreateInstance<DataSnapperHolderAnimation>());
  }

  private static DynamicObject MakeKid(Vector3 position)
  {
    // The kid starts off and gets CharacterBase and a Snapper with default data before it is
    // switched on.
    DynamicObject kid = MakeDynamic("Kid", position, PhysicsBodyType.Snapper, false);
    kid.gameObject.AddComponent<CharacterBase>();
    kid.gameObject.AddComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    kid.gameObject.SetActive(true);
    return kid;
  }

  [Fact]
  public void ASwingSwingsWhileAChildSitsOnItAndStopsWhenTheChildIsTakenOff()
  {
    Boot();
    Swing swing = MakeSeat<Swing>("Swing", new Vector3(4, 0, 0));
    Animation animation = swing.gameObject.AddComponent<Animation>();
    // A two-second looping clip for swinging and a three-second idle clip.
    animation.m_Animations = new[] { new AnimationClip { name = "SwingLoop", m_Length = 2f, m_WrapMode = WrapMode.Loop }, new AnimationClip { name = "SwingIdle", m_Length = 3f } };
    Set(swing, "m_Animation", animation);
    swing.gameObject.SetActive(true);
    DynamicObject kid = MakeKid(new Vector3(0, 0, 0));
    EngineLoop.Step(2);

    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0, 20);
    EngineLoop.StepSeconds(1f);
    // Dragging the kid onto the swing seats it, and the loop plays.
    Assert.NotNull(swing.GetAnySnappedSnapper());
    Assert.True(animation.IsPlaying("SwingLoop"));

    Drag(new Vector3(4, 0, 0), new Vector3(0, 0, 0), 0, 20);
    EngineLoop.StepSeconds(1f);
    // Dragging the kid back to the origin takes it off; the loop stops and the idle clip plays.
    Assert.Null(swing.GetAnySnappedSnapper());
    Assert.False(animation.IsPlaying("SwingLoop"));
    Assert.True(animation.IsPlaying("SwingIdle"));
    NoErrors();
  }

  [Fact]
  public void ATrampolineBouncesWhenTouchedEmptyAndGivesAChildOnItAJump()
  {
    Boot();
    Trampoline trampoline = MakeSeat<Trampoline>("Trampoline", new Vector3(4, 0, 0));
    Animation net = Make<Animation>("Net", Vector3.zero, trampoline.transform);
    net.m_Animation = new AnimationClip { name = "NetBounce", m_Length = 1f };
    Set(trampoline, "m_NetAnimation", net);
    // The click circle sits half a unit below the trampoline's centre, and the tap at (4,0,0)
    // reaches it.
    Make<PhysicsSingleCircle>("Click", new Vector3(0, -0.5f, 0), trampoline.transform);
    trampoline.gameObject.SetActive(true);
    DynamicObject kid = MakeDynamic("Kid", new Vector3(0, 0, 0), PhysicsBodyType.Snapper, false);
    kid.gameObject.AddComponent<CharacterBase>();
    kid.gameObject.AddComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    Animator body = kid.gameObject.AddComponent<Animator>();
    // TrampolineIndex starts at -1, so a value from 0 to 2 later shows that seating the kid set
    // it.
    body.SetInteger("TrampolineIndex", -1);
    Set(kid.gameObject.AddComponent<CharacterAnimator>(), "m_Animator", body);
    kid.gameObject.SetActive(true);
    EngineLoop.Step(2);

    Tap(new Vector3(4, 0, 0));
    // Tapped while empty, the net bounces; its one-second clip has ended by 1.5 seconds.
    Assert.True(net.IsPlaying("NetBounce"));
    EngineLoop.StepSeconds(1.5f);
    Assert.False(net.isPlaying);

    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0, 20);
    EngineLoop.StepSeconds(1f);
    Assert.NotNull(trampoline.GetAnySnappedSnapper());
    // Reads the Animator's private integer table to see the jump index chosen for the seated kid.
    Assert.InRange(((Dictionary<string, int>)Field(body, "m_Integers"))["TrampolineIndex"], 0, 2);
    net.Stop();
    // With a kid on the trampoline, a press does not start the net's bounce.
    trampoline.ActionDown(new Vector3(4, 0, 0), 0);
    Assert.False(net.isPlaying);
    NoErrors();
  }

  [Fact]
  public void AQuickTapMovesTheGateOnForAMomentButALongHoldStopsItOnRelease()
  {
    Boot();
    Animator animator;
    MakeGate(out animator);
    EngineLoop.Step(2);

    Tap(new Vector3(-2, 0, 0));
    float tapped = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    EngineLoop.Step(40);
    float coasted = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    // After a quick tap the clip keeps moving: over 40 frames it advances between 20/60 and 26/60
    // of normalized time.
    Assert.InRange(coasted - tapped, 20 / 60f, 26 / 60f);

    Hold(new Vector3(-2, 0, 0), 0.2f);
    float held = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    // A 0.2-second hold still counts as short, so the gate keeps moving on for 40 frames after the
    // release.
    Assert.True(held > coasted);
    EngineLoop.Step(40);
    Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime > held);
    Hold(new Vector3(-2, 0, 0), 0.6f);
    held = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    EngineLoop.Step(40);
    // A 0.6-second hold is long, so the gate stands still on release.
    Assert.Equal(held, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
    NoErrors();
  }

  [Fact]
  public void ACannonReadiesForABallBroughtNearFiresItOnceLoadedAndIsReadyAgain()
  {
    Boot();
    GameObject root = Inactive("Cannon", new Vector3(4, 0, 0));
    root.AddComponent<StaticObject>();
    Cannon cannon = root.AddComponent<Cannon>();
    CannonAnimator gun = root.AddComponent<CannonAnimator>();
    Animator animator = root.AddComponent<Animator>();
    // The mouth is a DynamicInteraction circle, so a ball brought near it gets the cannon ready.
    Set(Make<PhysicsSingleCircle>("Mouth", Vector3.zero, root.transform), "m_Type", PhysicsBodyType.DynamicInteraction);
    CannonSnapperHolder holder = Takes(Make<CannonSnapperHolder>("Barrel", Vector3.zero, root.transform), "Ball", "Place", Vector3.zero);
    Set(holder, "m_Animator", gun);
    Set(cannon, "m_Animator", gun);
    Set(cannon, "m_SnapperHolder", holder);
    Set(cannon, "m_ProjectilesNames", new List<string> { "Ball" });
    Set(gun, "m_Animator", animator);
    Set(gun, "m_SnapperHolder", holder);
    Set(gun, "m_Cannon", cannon);
    foreach (string sound in new[] { "m_EnterSound", "m_CancelSound", "m_ShootSound", "m_SnapSound" })
      Set(gun, sound, new SoundType(null));
    root.SetActive(true);
    // the ball's snapper looks for the barrel before the ball leaves the cannon's reach on release
    DynamicObject ball = MakeDynamic("Ball", new Vector3(0, 0, 0), PhysicsBodyType.Snapper, false, typeof(Snapper));
    ball.GetComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    Set(Make<PhysicsSingleCircle>("Near", Vector3.zero, ball.transform), "m_Type", PhysicsBodyType.DynamicInteraction);
    ball.gameObject.SetActive(true);
    EngineLoop.Step(2);
    // With no ball nearby, the cannon is not ready to fire.
    Assert.False(gun.IsReadyToFire());

    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0, 20);
    EngineLoop.StepSeconds(0.5f);
    // Half a second after the drag, the ball is snapped into the barrel, the cannon is busy and
    // Fire is set.
    Assert.Equal(holder, ball.GetComponent<Snapper>().GetSnapperHolder());
    Assert.True(gun.IsBusy());
    Assert.True(animator.GetBool("Fire"));

    // the firing clip's events
    root.SendMessage("Anim_Shoot");
    root.SendMessage("Anim_End");
    EngineLoop.Step();
    // After the shot the ball has been destroyed, and the cannon is idle and no longer ready.
    Assert.True(ball == null);
    Assert.False(gun.IsBusy());
    Assert.False(animator.GetBool("Fire"));
    Assert.False(gun.IsReadyToFire());
    NoErrors();
  }
}
