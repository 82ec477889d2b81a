using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MachinesTests : GameTestBase
{
  // The boot scene with the physics hub a world scene holds.
  private static void Boot()
  {
    GameObject root = BootScene.Build();
    if (PhysicsBroadphase.Instance == null)
      root.AddComponent<PhysicsBroadphase>();
    if (PhysicsButtons.Instance == null)
      root.AddComponent<PhysicsButtons>();
    EngineLoop.Step(5);
  }

  private static void NoErrors()
  {
    Assert.True(EngineLoop.Errors.Count == 0, string.Join("\n", EngineLoop.Errors));
  }

  private static Vector2 Screen(Vector3 world)
  {
    return CameraControll.Instance.GetCamera().WorldToScreenPoint(world);
  }

  private static void Tap(Vector3 world)
  {
    EngineLoop.TouchDown(0, Screen(world));
    EngineLoop.Step();
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  private static T Make<T>(string name, Vector3 position, Transform parent = null) where T : Component
  {
    GameObject go = new GameObject(name);
    go.transform.SetParent(parent, false);
    go.transform.localPosition = position;
    return go.AddComponent<T>();
  }

  private static void Set(object target, string field, object value)
  {
    for (Type t = target.GetType(); t != null; t = t.BaseType)
    {
      FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
      if (f != null)
      {
        f.SetValue(target, value);
        return;
      }
    }
    throw new MissingFieldException(target.GetType().Name, field);
  }

  private static T Get<T>(object target, string field)
  {
    for (Type t = target.GetType(); t != null; t = t.BaseType)
    {
      FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
      if (f != null)
        return (T)f.GetValue(target);
    }
    throw new MissingFieldException(target.GetType().Name, field);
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

    Tap(new Vector3(1, 1, 0));
    EngineLoop.StepSeconds(1);
    Assert.Equal(Vector3.one, glow.localScale);
    Assert.True(flames.emission.enabled);
    Assert.IsType<TorchMicroSaveData>(torch.GetState());

    Tap(new Vector3(1, 1, 0));
    EngineLoop.StepSeconds(1);
    Assert.Equal(Vector3.zero, glow.localScale);
    Assert.False(flames.emission.enabled);
    Assert.True(smoke.isPlaying);
    Assert.Null(torch.GetState());
    NoErrors();
  }
}
