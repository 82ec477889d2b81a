using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// What the area tests share to build their scenes: the boot scene with a ground, objects as a scene holds
// them, serialized fields set as the scene file sets them, and touches at points of the world.
internal static class Scene
{
  // The boot scene straight into the world, and a ground (layer 15) across the bottom of the world.
  internal static Transform Boot()
  {
    BootScene.Build(app => app.Intro = false);
    Transform ground = Ground("Ground", DestinationManager.Instance.m_GameWorldRoot).transform;
    EngineLoop.Step(5);
    return ground;
  }

  internal static GameObject Ground(string name, Transform parent)
  {
    GameObject ground = Make(name, Vector3.zero, parent);
    ground.layer = 15;
    ground.transform.position = new Vector3(0, -3, 5);
    ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
    return ground;
  }

  // The world scene's own part: a room that holds the objects, itself the ground where asked.
  internal static Transform Room(bool ground = false)
  {
    GameObject room = ground ? Ground("Room", null) : new GameObject("Room");
    EngineLoop.MoveToScene(room, "Castle");
    return room.transform;
  }

  internal static GameObject Make(string name, Vector3 position, Transform parent = null)
  {
    GameObject go = new GameObject(name);
    go.transform.SetParent(parent, false);
    go.transform.localPosition = position;
    return go;
  }

  internal static T Make<T>(string name, Vector3 position, Transform parent = null) where T : Component
  {
    return Make(name, position, parent).AddComponent<T>();
  }

  // An object kept inactive while its fields are set, as a scene loads it.
  internal static GameObject Inactive(string name, Vector3 position, Transform parent = null)
  {
    GameObject go = Make(name, position, parent);
    go.SetActive(false);
    return go;
  }

  internal static GameObject Child(GameObject parent, string name) => Make(name, Vector3.zero, parent.transform);

  // A child put at a point of the world.
  internal static GameObject Child(GameObject parent, string name, Vector3 position)
  {
    GameObject go = Make(name, Vector3.zero, parent.transform);
    go.transform.position = position;
    return go;
  }

  // A draggable object as a scene holds it: an id for a name, its bottom, the dynamic parts and a click body.
  internal static StandardDynamicBehaviourModel Ball(Vector3 position, string name = "Ball%01", Transform parent = null)
  {
    GameObject ball = Make(name, position, parent);
    ball.AddComponent<ObjectBottom>();
    ball.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    ball.AddComponent<DynamicPosition>();
    StandardDynamicBehaviourModel model = ball.AddComponent<StandardDynamicBehaviourModel>();
    Make("Body", Vector3.zero, ball.transform).AddComponent<PhysicsSingleCircle>();
    return model;
  }

  // A draggable object with a click body and a body of the given type (and a component put before the rest).
  internal static DynamicObject MakeDynamic(string name, Vector3 position, PhysicsBodyType type, bool active = true, Type first = null)
  {
    GameObject go = Inactive(name, position);
    if (first != null)
      go.AddComponent(first);
    DynamicObject d = go.AddComponent<DynamicObject>();
    d.gameObject.AddComponent<StandardDynamicBehaviourModel>();
    d.gameObject.AddComponent<DynamicPosition>();
    d.SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    Make<PhysicsSingleCircle>("Click", Vector3.zero, d.transform);
    Set(Make<PhysicsSingleCircle>("Body", Vector3.zero, d.transform), "m_Type", type);
    go.SetActive(active);
    return d;
  }

  // A snapper holder's parts: its holder body, its data taking objects of the given name, and the spot it puts
  // them in.
  internal static T Takes<T>(T holder, string name, string spot, Vector3 at, DataSnapperHolder data = null) where T : SnapperHolder
  {
    Set(Make<PhysicsSingleCircle>("Body", Vector3.zero, holder.transform), "m_Type", PhysicsBodyType.SnapperHolder);
    data = data ?? ScriptableObject.CreateInstance<DataSnapperHolder>();
    data.m_SnapNames.Add(name);
    holder.SetParameters(data);
    holder.SetSnapTransforms(new List<Transform> { Make(spot, at, holder.transform).transform });
    return holder;
  }

  internal static string Model(Component c)
  {
    return c.GetComponent<BehaviourModelBase>().GetCurModelType();
  }

  internal static object Field(object target, string field) => BootScene.SerializedField(target, field).GetValue(target);

  internal static void Set(object target, string field, object value) => BootScene.SerializedField(target, field).SetValue(target, value);

  internal static Vector2 Screen(Vector3 world)
  {
    return CameraControll.Instance.GetCamera().WorldToScreenPoint(world);
  }

  internal static void Tap(Vector3 world)
  {
    TapAt(Screen(world));
  }

  static void TapAt(Vector2 screen)
  {
    EngineLoop.TouchDown(0, screen);
    EngineLoop.Step();
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  // A tap at the place on the screen of a GUI element, or that many pixels to its right.
  internal static void TapGui(Transform t, float beside = 0)
  {
    TapAt(GuiScreen(t) + new Vector2(beside, 0));
  }

  // The place on the screen of a GUI element.
  internal static Vector2 GuiScreen(Transform t)
  {
    return GlobalDestinationManager.Instance.m_GuiCamera.WorldToScreenPoint(t.position);
  }

  // A drag in even steps that holds still at the end (half a second unless told, so that the object is under
  // the finger when let go).
  internal static void Drag(Vector3 from, Vector3 to, float hold = 0.5f, int frames = 10)
  {
    EngineLoop.TouchDown(0, Screen(from));
    EngineLoop.Step();
    for (int i = 1; i <= frames; i++)
    {
      EngineLoop.TouchMove(0, Screen(Vector3.Lerp(from, to, i / (float)frames)));
      EngineLoop.Step();
    }
    EngineLoop.StepSeconds(hold);
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  internal static void NoErrors()
  {
    Assert.True(EngineLoop.Errors.Count == 0, string.Join("\n", EngineLoop.Errors));
  }

  // The area of a mesh's triangles from the given index on.
  internal static float Area(Vector3[] v, int[] t, int start = 0)
  {
    float area = 0;
    for (int i = start; i < t.Length; i += 3)
      area += Mathf.Abs(Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).z) / 2;
    return area;
  }
}
