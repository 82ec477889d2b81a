/*
 * Tests the Verlet physics by building each scene through the Scene helper. That helper puts a
 * VerletSystem with a given gravity on a root and runs a build callback inside
 * EngineLoop.BuildScene. Atom and Link add atoms and distance constraints under that root. Each
 * test then steps the loop and checks atom positions against worked numbers, along with line
 * points read through Points, save and load strings, finger dragging, a polygon-limited controller
 * and moving or scaling the system. Every test ends by checking that the engine logged no errors.
 */
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class VerletTests : GameTestBase
{
  [Fact]
  public void SystemStepsAtomsUnderGravityAndConstraints()
  {
    VerletAtom free = null, a = null, b = null, c = null, d = null;
    Scene(new Vector3(0, -0.1f, 0), root =>
    {
      free = Atom(root, "Free", new Vector3(5, 0, 0), false, 0.5f);
      a = Atom(root, "A", Vector3.zero, true, 0);
      b = Atom(root, "B", new Vector3(1, 0, 0), false, 0);
      // B hangs from pinned A at distance 1, and the checks below expect that distance to hold
      // while B swings down.
      Link<VerletDistanceConstrain>(b, a, b, 0.5f);
      c = Atom(root, "C", new Vector3(0, 10, 0), true, 0);
      d = Atom(root, "D", new Vector3(2, 10, 0), false, 0);
      // D starts 2 from pinned C, beyond the max of 1.5 set next, so the constraint must draw it
      // in to 1.5.
      VerletMinMaxDistanceConstrain minMax = Link<VerletMinMaxDistanceConstrain>(d, c, d, 0.5f);
      Set(minMax, "m_Min", 0.5f);
      Set(minMax, "m_Max", 1.5f);
    });

    // With m_Inertion 0.5, each step keeps half the last velocity and adds g = 0.1. So Free falls
    // 0.1 × (1 + 1.5 + 1.75 + 1.875 + 1.9375) = 0.80625.
    EngineLoop.StepSeconds(0.1f);

    // Five fixed steps: velocities g, 1.5g, 1.75g, 1.875g, 1.9375g.
    Assert.Equal(-0.80625, free.Position.y, 1e-4);
    Assert.Equal(new Vector2(0, 0), a.Position);
    Assert.True(b.Position.y < -0.05f);
    Assert.Equal(1f, Vector2.Distance(a.Position, b.Position), 2);
    // A min-max constraint leaves a pinned end where it is and pulls the free end back within reach.
    Assert.Equal(new Vector2(0, 10), c.Position);
    Assert.Equal(1.5f, Vector2.Distance(c.Position, d.Position), 1);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void RopeHangsFollowsItsDraggedEndAndSettles()
  {
    VerletSystem rope = Scene(new Vector3(0, -0.002f, 0), root =>
    {
      root.AddComponent<LineRenderer>();
      root.AddComponent<LineRendererOfTransforms>();
      // The visualization's atoms are children named by index; the test reads the first, 0, and
      // the last, 17, of 18.
      root.AddComponent<CreateVerletStick>().CreateVisualization();
    });
    Transform top = rope.transform.Find("0");
    Transform end = rope.transform.Find("17");
    EngineLoop.StepSeconds(5);
    Assert.InRange(end.position.x, -0.01f, 0.01f);
    Assert.InRange(end.position.y, -2.6f, -2.5f);

    // With TransformPositioning on, the top atom follows its transform, so moving the transform
    // drags the rope's top to x = 1.
    top.GetComponent<VerletAtom>().TransformPositioning = true;
    top.position = new Vector3(1, 0, 0);
    EngineLoop.Step();
    // After one step the end has not caught up. After twenty seconds it is expected to hang under
    // the new top.
    Assert.True(end.position.x < 0.5f);
    EngineLoop.StepSeconds(20);
    Assert.InRange(end.position.x, 0.95f, 1.05f);
    Assert.InRange(end.position.y, -2.6f, -2.5f);
    // The line holds one point per atom, and its last point is the end atom's position.
    Vector3[] line = Points(rope.GetComponent<LineRenderer>());
    Assert.Equal(18, line.Length);
    Assert.Equal(end.position, line[17]);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void CatapultRopeAndHermiteLineFollowTheAtoms()
  {
    VerletAtom[] atoms = new VerletAtom[4];
    LineRenderer rope = null, line = null;
    Scene(new Vector3(0, -0.01f, 0), root =>
    {
      for (int i = 0; i < 4; i++)
        atoms[i] = Atom(root, "P" + i, new Vector3(i, 0, 0), i == 0, 0.5f);
      CatapultRope catapult = root.AddComponent<CatapultRope>();
      rope = root.AddComponent<LineRenderer>();
      Set(catapult, "m_Start", atoms[0].transform);
      Set(catapult, "m_End", atoms[3].transform);
      Set(catapult, "m_Rope", rope);
      GameObject lineObject = Make("Line", Vector3.zero, root.transform);
      line = lineObject.AddComponent<LineRenderer>();
      LineOnVerlet onVerlet = lineObject.AddComponent<LineOnVerlet>();
      Set(onVerlet, "m_LineRenderer", line);
      Set(onVerlet, "m_Transforms", new[] { atoms[0].transform, atoms[1].transform, atoms[2].transform, atoms[3].transform });
      Set(onVerlet, "m_HermitePointsCount", 4);
    });

    EngineLoop.StepSeconds(0.5f);

    Assert.True(atoms[3].transform.position.y < -0.1f);
    Assert.Equal(new[] { atoms[0].transform.position, atoms[3].transform.position }, Points(rope));
    Vector3[] curve = Points(line);
    Assert.Equal(4, curve.Length);
    // The curve runs between the middle two atoms: it starts on the second, and with tension and bias 0
    // its middle point is the Catmull-Rom mid point.
    Vector3 p0 = atoms[0].transform.position, p1 = atoms[1].transform.position, p2 = atoms[2].transform.position, p3 = atoms[3].transform.position;
    Assert.Equal(p1, curve[0]);
    // At t = 0.5 the Hermite basis weighs each end by 0.5 and each tangent by ±0.125. With tension
    // and bias 0, each tangent is half the sum of its two neighbouring segments, so each segment
    // sum gets 0.0625.
    Vector3 mid = (p1 + p2) * 0.5f + ((p1 - p0) + (p2 - p1)) * 0.0625f - ((p2 - p1) + (p3 - p2)) * 0.0625f;
    Assert.True(Vector3.Distance(mid, curve[2]) < 1e-4f);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void StateIsSavedAndRestored()
  {
    VerletAtom a = null, b = null;
    VerletSystem system = Scene(new Vector3(0, -0.05f, 0), root =>
    {
      a = Atom(root, "A", Vector3.zero, true, 0);
      GameObject group = Make("Group", Vector3.zero, root.transform);
      // B sits under a Group child, so its saved entry is keyed by the path Group/B.
      b = Atom(group, "B", new Vector3(1, 0, 0), false, 0.9f);
      Link<VerletDistanceConstrain>(b, a, b, 0.5f);
    });
    EngineLoop.StepSeconds(0.3f);
    Vector3 saved = b.transform.localPosition;
    string state = system.Save();
    Assert.Contains("Group/B", state);

    EngineLoop.StepSeconds(1);
    Assert.NotEqual(saved, b.transform.localPosition);
    system.Load(state);
    Assert.Equal(saved, b.transform.localPosition);
    // Loading drops the velocity: the next step moves only by gravity.
    Assert.Equal(b.PrevPosition, b.Position);

    // Entries whose object is gone are passed over.
    system.Load(state.Replace("Group/B", "Gone/B"));
    // With the path renamed to Gone/B there is no object to load into, so B keeps the position
    // just loaded.
    Assert.Equal(saved, b.transform.localPosition);

    // An empty game state falls back to the default state.
    system.SaveDefaultState();
    // SaveDefaultState ran while B stood at the saved position. So after another second of
    // swinging, the fallback is expected to put B back there.
    Set(system, "m_DefaultGameState", string.Empty);
    EngineLoop.StepSeconds(1);
    system.LoadDefaultGameState();
    Assert.Equal(saved, b.transform.localPosition);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void FingerDragsAVerletObject()
  {
    // The full boot scene is built first, and the finger drag below goes through its touch input.
    BootScene.Build(app => app.Intro = false);
    EngineLoop.Step(10);
    VerletAtom top = null, end = null;
    VerletController controller = null;
    Scene(new Vector3(0, -0.002f, 0), root =>
    {
      top = Atom(root, "Top", new Vector3(0, 2, 0), true, 0.85f);
      end = Atom(root, "End", new Vector3(0, 1, 0), false, 0.85f);
      Link<VerletDistanceConstrain>(end, top, end, 0.5f);
      GameObject handle = new GameObject("Handle");
      handle.transform.position = end.transform.position;
      handle.AddComponent<PhysicsSingleCircle>();
      VerletDynamicBehaviourModel model = handle.AddComponent<VerletDynamicBehaviourModel>();
      Set(model, "m_Origin", top.transform);
      Set(model, "m_Distance", 3f);
      controller = handle.AddComponent<VerletController>();
      Set(controller, "m_A", end);
      Set(controller, "m_System", root.GetComponent<VerletSystem>());
      Set(controller, "m_Speed", 20f);
      Set(handle.AddComponent<VerletInteractableObject>(), "m_Controller", controller);
    });
    // Thirty steps let the hanging end settle before the touch.
    EngineLoop.Step(30);

    EngineLoop.TouchDown(0, Screen(end.transform.position));
    EngineLoop.Step();
    // Touching the handle pins the end atom, so it follows the finger rather than the constraint.
    Assert.True(end.Stable);
    Vector3 target = end.transform.position + new Vector3(1.5f, 0, 0);
    EngineLoop.TouchMove(0, Screen(target));
    EngineLoop.StepSeconds(2);
    // The held end is pinned to the finger; once let go the constraint pulls it back under the top.
    Assert.Equal(target.x, controller.transform.position.x, 2);
    Assert.True(Vector2.Distance(target, end.Position) < 0.01f);

    EngineLoop.TouchUp(0);
    EngineLoop.Step();
    // Release clears the pin. Twenty seconds then let the end swing back under the top at the link
    // length of 1.
    Assert.False(end.Stable);
    EngineLoop.StepSeconds(20);
    Assert.InRange(end.transform.position.x, -0.05f, 0.05f);
    Assert.Equal(1f, Vector2.Distance(top.Position, end.Position), 2);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void ControllerKeepsItsAtomInsideThePolygon()
  {
    VerletAtom atom = null;
    PolygonLimitedVerletController controller = null;
    Scene(Vector3.zero, root =>
    {
      atom = Atom(root, "Atom", Vector3.zero, true, 0);
      PolygonCollider2D polygon = new GameObject("Area").AddComponent<PolygonCollider2D>();
      // The area is the square from -1 to 1 on both axes.
      polygon.points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
      controller = new GameObject("Controller").AddComponent<PolygonLimitedVerletController>();
      Set(controller, "m_Polygon", polygon);
      Set(controller, "m_A", atom);
      Set(controller, "m_System", root.GetComponent<VerletSystem>());
      Set(controller, "m_Speed", 1000f);
      controller.SetPositionTracking(true);
    });

    controller.transform.position = new Vector3(0.5f, 0.5f, 0);
    EngineLoop.Step(2);
    Assert.True(Vector2.Distance(new Vector2(0.5f, 0.5f), atom.Position) < 1e-4f);
    // 0.3 outside: the soft limit takes it to 1.3^0.5 - 1 past the edge, which the hard limit then keeps.
    controller.transform.position = new Vector3(1.3f, 0, 0);
    EngineLoop.Step(2);
    Assert.Equal(1 + Mathf.Sqrt(1.3f) - 1, atom.Position.x, 3);
    Assert.Equal(0f, atom.Position.y, 3);
    // Far outside the push past the edge is capped.
    controller.transform.position = new Vector3(0, -5, 0);
    EngineLoop.Step(2);
    Assert.Equal(-1 - (Mathf.Sqrt(1.7f) - 1), atom.Position.y, 3);
    Assert.Equal(atom.Position, (Vector2)atom.transform.position);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void MovingTheSystemCarriesFreeAtomsByItsCompensationAndScalingStretchesLinks()
  {
    VerletAtom a = null, b = null, pinned = null;
    VerletSystem system = Scene(Vector3.zero, root =>
    {
      // Compensation 0.5 is expected to carry free atoms by half the system's move. So moving the
      // system 2 to the right moves A by 1, while the pinned atom's position stays at (0, 3).
      Set(root.GetComponent<VerletSystem>(), "m_Compensation", 0.5f);
      a = Atom(root, "A", Vector3.zero, false, 0);
      b = Atom(root, "B", new Vector3(1, 0, 0), false, 0);
      pinned = Atom(root, "P", new Vector3(0, 3, 0), true, 0);
      Link<VerletDistanceConstrain>(b, a, b, 0.5f);
    });
    EngineLoop.Step();

    system.transform.position = new Vector3(2, 0, 0);
    EngineLoop.Step();
    Assert.Equal(1f, a.Position.x, 4);
    Assert.Equal(new Vector2(0, 3), pinned.Position);

    system.transform.localScale = new Vector3(1, 2, 1);
    EngineLoop.StepSeconds(0.1f);
    // The expected 2 is the link's starting length 1 times the scale factor 2.
    Assert.Equal(2f, Vector2.Distance(a.Position, b.Position), 2);
    Assert.Empty(EngineLoop.Errors);
  }

  static VerletSystem Scene(Vector3 gravity, Action<GameObject> build)
  {
    VerletSystem system = null;
    EngineLoop.BuildScene(() =>
    {
      // AdvancedTime is created only when no instance exists yet, so repeated scene builds share
      // one.
      if (AdvancedTime.Instance == null)
        new GameObject("Time").AddComponent<AdvancedTime>();
      GameObject root = new GameObject("Rope");
      system = root.AddComponent<VerletSystem>();
      Set(system, "m_Gravity", gravity);
      build(root);
    });
    return system;
  }

  static VerletAtom Atom(GameObject parent, string name, Vector3 position, bool stable, float inertion)
  {
    // Stable pins the atom. m_Inertion is the share of last step's velocity it keeps, as the first
    // test's numbers show.
    VerletAtom atom = Child(parent, name, position).AddComponent<VerletAtom>();
    atom.Stable = stable;
    atom.m_Inertion = inertion;
    return atom;
  }

  static T Link<T>(VerletAtom holder, VerletAtom a, VerletAtom b, float tensile) where T : VerletDistanceConstrain
  {
    // The constraint goes on the holder atom's object, which need not be either end, though every
    // test here passes b.
    T constrain = holder.gameObject.AddComponent<T>();
    constrain.m_TA = a.transform;
    constrain.m_TB = b.transform;
    constrain.m_Tensile = tensile;
    return constrain;
  }

  static Vector3[] Points(LineRenderer renderer)
  {
    // Reads the renderer's private m_Positions array, so the test sees the exact points the
    // component wrote.
    return (Vector3[])Field(renderer, "m_Positions");
  }
}
