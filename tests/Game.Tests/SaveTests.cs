/*
 * Tests of the world's save. Each test boots the scene through Boot, builds lanterns in the Castle
 * room and taps them so their torch state changes. It then leaves, restarts or boots again, and
 * checks what the Save_Castle key holds and what a load puts back. Boot adds a lantern prefab
 * under an inactive parent so that a load has something to create lanterns from. It also takes a
 * callback that builds the room before the boot frames run. Find looks an object up by id through
 * the registrator of all objects, so it returns null for objects the load did not keep.
 */
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class SaveTests : GameTestBase
{
  // The boot scene with a spare lantern prefab for loads to create, run until the world is entered.
  private static void Boot(Action<Transform> world = null, Action<App> settings = null)
  {
    // Intro is turned off before the caller's settings run, so a settings callback can still
    // change other app fields, as the save version test does with SaveFileVersion.
    GameObject root = BootScene.Build(app => { app.Intro = false; settings?.Invoke(app); });
    GameObject prefabs = new GameObject("Prefabs");
    // The prefab parent is inactive, so the prefab lantern under it stays inactive in the
    // hierarchy and its components do not run as a world object.
    prefabs.SetActive(false);
    root.AddComponent<PrefabsManager>().m_Prefabs.Add(Lantern("Lantern", prefabs.transform, Vector3.zero));
    // The room is built before the ten boot frames step, so its objects are already in the scene
    // when the world is entered. An empty callback still makes an empty Castle room for the load
    // to fill.
    if (world != null)
      world(Room());
    EngineLoop.Step(10);
  }

  // A dynamic (or fixed) object with a torch that a tap lights or puts out.
  private static GameObject Lantern(string id, Transform parent, Vector3 position, bool fixedInPlace = false)
  {
    GameObject go = Make(id, position, parent);
    // fixedInPlace picks StaticObject instead of DynamicObject. The sconce test uses it for a
    // lantern whose lit state is still saved and loaded.
    go.AddComponent(fixedInPlace ? typeof(StaticObject) : typeof(DynamicObject));
    Torch torch = go.AddComponent<Torch>();
    Transform glow = Make("Glow", Vector3.zero, go.transform).transform;
    // The glow starts at zero scale. After a load, a lit lantern's glow reaches scale one within a
    // second.
    glow.localScale = Vector3.zero;
    Make("Body", Vector3.zero, go.transform).AddComponent<PhysicsSingleCircle>();
    // The torch's glow reference is a serialized field, so it is set by reflection as the scene
    // file sets it.
    Set(torch, "m_GlowParent", glow);
    return go;
  }

  private static void Tap(Transform t)
  {
    Scene.Tap(t.position);
    // Steps 39 frames after the tap before the caller reads the torch's state or the save.
    EngineLoop.Step(39);
  }

  private static GameObject Find(string id)
  {
    ObjectBase o = RegisterManager.Instance.GetComponent<AllObjectsRegistrator>().GetObjectByKey(id);
    return o != null ? o.gameObject : null;
  }

  private static bool Lit(GameObject lantern)
  {
    // Only a TorchMicroSaveData state counts as lit. Any other state, including null, counts as
    // out.
    return lantern.GetComponent<Torch>().GetState() is TorchMicroSaveData;
  }

  private static string Saved()
  {
    // Reads the castle world's save through a new persistent registry. An empty string means
    // nothing was written under the key.
    return new PersistentRegistryType().Load("Save_Castle");
  }

  /// <summary>
  /// Each way of leaving must write the save once the world has changed: a pause, a focus loss,
  /// going to the map or a restart. A pause before any change must write nothing.
  /// </summary>
  [Theory]
  [InlineData("pause")]
  [InlineData("focus")]
  [InlineData("map")]
  [InlineData("quit")]
  public void AChangedWorldIsSavedOnPauseLeavingOrQuittingAndAnUnchangedOneIsNot(string how)
  {
    Boot();
    GameObject lantern = Lantern("Lantern%7", Room(), new Vector3(2, 1, 0));
    // Two frames let the new lantern get registered before the first pause.
    EngineLoop.Step(2);

    EngineLoop.ApplicationPause(true);
    Assert.Equal(string.Empty, Saved());

    Tap(lantern.transform);
    Assert.True(Lit(lantern));
    // Lighting the torch is a change, so the save manager reports dirty until something saves.
    Assert.True(SaveManager.Instance.IsDirty());
    if (how == "pause")
      EngineLoop.ApplicationPause(true);
    else if (how == "focus")
      EngineLoop.ApplicationFocus(false);
    else if (how == "map")
    {
      ((GamePlayState)StateManager.Instance.GetState()).OnMap();
      // 120 frames give the move to the map time to finish, so the state has become IslandState
      // when the save is read.
      EngineLoop.Step(120);
      Assert.IsType<IslandState>(StateManager.Instance.GetState());
    }
    else
      Restart();

    // The save is JSON read back into SaveData. It holds one dynamic object with its id, its
    // parent's name as Path and its position, plus one object with a single state whose Type is
    // the torch state's type name.
    SaveData data = JsonUtility.FromJson<SaveData>(Saved());
    Assert.Equal("Lantern%7", Assert.Single(data.DynamicObjects).Id);
    Assert.Equal("Room", data.DynamicObjects[0].Path);
    Assert.Equal(2f, data.DynamicObjects[0].Position.x);
    StateSaveData state = Assert.Single(Assert.Single(data.ObjectsStates).States);
    Assert.Equal(typeof(TorchMicroSaveData).ToString(), state.Type);
    NoErrors();
    // Only the three ways without a restart are required to leave the save clean.
    if (how != "quit")
      Assert.False(SaveManager.Instance.IsDirty());
  }

  [Fact]
  public void EnteringTheWorldOnTheNextStartPutsTheSavedObjectsBack()
  {
    Boot();
    GameObject lantern = Lantern("Lantern%7", Room(), new Vector3(2, 1, 0));
    EngineLoop.Step(2);
    Tap(lantern.transform);
    Restart();

    // The empty callback builds an empty room. The load puts the saved lantern back under it, at
    // its saved local position and lit.
    Boot(room => { });
    lantern = Find("Lantern%7");
    Assert.NotNull(lantern);
    Assert.Equal("Room", lantern.transform.parent.name);
    Assert.Equal(new Vector3(2, 1, 0), lantern.transform.localPosition);
    Assert.True(Lit(lantern));
    // One second lets the glow grow from zero scale to one.
    EngineLoop.StepSeconds(1);
    Assert.Equal(Vector3.one, lantern.transform.Find("Glow").localScale);
    Assert.False(SaveManager.Instance.IsDirty());
    NoErrors();
  }

  [Theory]
  [InlineData(null)]
  [InlineData("{broken")]
  public void AWorldWithoutAReadableSaveLoadsItsDefaultSave(string save)
  {
    // A broken string stands for an unreadable save, while null leaves the key unset.
    if (save != null)
      new PersistentRegistryType().Save("Save_Castle", save);
    // The scene's own Lantern%7 must be gone after the load, because the default save holds no
    // dynamic objects.
    Boot(room => Lantern("Lantern%7", room, Vector3.zero));

    // The default save holds no dynamic objects and puts the camera at its place.
    Assert.Null(Find("Lantern%7"));
    Assert.Equal(new Vector3(0, 0, -10), CameraControll.Instance.GetCamera().transform.localPosition);
    // Only the unreadable save logs an error. A missing save loads the default quietly.
    Assert.Equal(save == null ? 0 : 1, EngineLoop.Errors.Count);
  }

  [Fact]
  public void ALoadTakesEachObjectFromTheWorldThePoolOrItsPrefabAndDropsTheOthers()
  {
    Boot();
    Transform room = Room();
    GameObject sconce = Lantern("Sconce%1", room, new Vector3(-3, 0, 0), true);
    GameObject shelf = Lantern("Lantern%1", room, new Vector3(1, 0, 0));
    // Lantern%2 is saved with Lantern%1 as its parent, and Lantern%3 is lit by the tap below.
    Lantern("Lantern%2", shelf.transform, new Vector3(0, 1, 0));
    GameObject far = Lantern("Lantern%3", room, new Vector3(3, 0, 0));
    EngineLoop.Step(2);
    Tap(sconce.transform);
    Tap(far.transform);
    Restart();

    GameObject spare = null;
    // The second world holds the sconce, Lantern%1 at the origin and an extra Lantern%9 that the
    // save lacks. It has no Lantern%2 and no Lantern%3, and it keeps Lantern%5 asleep in the pool.
    Boot(r =>
    {
      Lantern("Sconce%1", r, new Vector3(-3, 0, 0), true);
      Lantern("Lantern%1", r, Vector3.zero);
      Lantern("Lantern%9", r, Vector3.zero);
      // A spare kept asleep in the object pool, as the scene holds it.
      GameObject asleep = new GameObject("Asleep");
      asleep.SetActive(false);
      spare = Lantern("Lantern%5", asleep.transform, Vector3.zero);
      spare.SetActive(false);
      // The spare is made under an inactive parent so that it never runs active, then moved into
      // the object pool.
      spare.transform.SetParent(GlobalDestinationManager.Instance.m_ObjectPool.transform, false);
    });

    Assert.True(Lit(Find("Sconce%1")));
    Assert.Equal(new Vector3(1, 0, 0), Find("Lantern%1").transform.localPosition);
    // Lantern%2 is not in the world, so the load takes the pooled spare for it. It registers the
    // spare under the saved id and puts it under Lantern%1, as saved.
    Assert.Same(spare, Find("Lantern%2"));
    Assert.Equal(Find("Lantern%1").transform, spare.transform.parent);
    // Lantern%3 is in neither the world nor the pool, so it must come from the prefab, at its
    // saved place and lit.
    Assert.Equal(new Vector3(3, 0, 0), Find("Lantern%3").transform.localPosition);
    Assert.True(Lit(Find("Lantern%3")));
    // Lantern%9 is not in the save, so the load drops it.
    Assert.Null(Find("Lantern%9"));
    NoErrors();
  }

  [Theory]
  [InlineData(typeof(PersistentRegistryType))]
  [InlineData(typeof(PcRegistryType))]
  [InlineData(typeof(IosRegistryType))]
  public void ARegistryKeepsItsValuesBetweenStarts(Type type)
  {
    // For the persistent type the registry is fetched from the manager on each call. The other
    // types get a new instance per call, so their values must survive across instances as well as
    // restarts.
    Func<RegistryTypeBase> registry = () => type == typeof(PersistentRegistryType) ? RegistryManager.Instance.Registry() : (RegistryTypeBase)Activator.CreateInstance(type);
    Boot();
    Assert.IsType<PersistentRegistryType>(RegistryManager.Instance.Registry());
    Assert.Equal(string.Empty, registry().Load("Progress"));
    registry().Save("Progress", "{\"Stars\":3}");
    registry().Save("Other", "kept");
    Restart();

    Boot();
    Assert.Equal("{\"Stars\":3}", registry().Load("Progress"));
    // Remove deletes only the Progress key, so Other must still load as kept after the next start.
    registry().Remove("Progress");
    Restart();

    Boot();
    Assert.Equal(string.Empty, registry().Load("Progress"));
    Assert.Equal("kept", registry().Load("Other"));
    NoErrors();
  }

  [Fact]
  public void ANewGameVersionDropsTheSavesOfAnotherSaveVersion()
  {
    Boot();
    Tap(Lantern("Lantern%7", Room(), new Vector3(2, 1, 0)).transform);
    // The Forest key holds unreadable text, and Other is a key outside any world save.
    RegistryManager.Instance.Registry().Save("ProjectShare", "{\"Version\":\"1\"}");
    RegistryManager.Instance.Registry().Save("Save_Forest", "broken");
    RegistryManager.Instance.Registry().Save("Other", "kept");
    Restart();

    // Forest is added to the build scenes so that its save is looked at. The finally block puts
    // the version and scene list back for the other tests.
    EngineLoop.BuildScenes.Add("Forest");
    try
    {
      // A new game version with the same save version keeps the readable saves.
      EngineLoop.Version = "2.0";
      Boot(room => { });
      // With version 2.0 the start counts as a new version. The castle save of the same save
      // version still brings the lantern back, while the unreadable forest save is cleared.
      Assert.True(StartManager.Instance.IsNewVersion());
      Assert.NotNull(Find("Lantern%7"));
      Assert.Equal(string.Empty, RegistryManager.Instance.Registry().Load("Save_Forest"));
      Restart();

      EngineLoop.Version = "3.0";
      // With a different save file version, the castle save and the ProjectShare record are
      // dropped, but keys outside the saves, such as Other, remain.
      Boot(room => { }, app => app.SaveFileVersion = "2");
      Assert.Null(Find("Lantern%7"));
      Assert.Equal(string.Empty, Saved());
      Assert.Equal(string.Empty, RegistryManager.Instance.Registry().Load("ProjectShare"));
      Assert.Equal("kept", RegistryManager.Instance.Registry().Load("Other"));
      NoErrors();
    }
    finally
    {
      EngineLoop.Version = "1.0";
      EngineLoop.BuildScenes.Remove("Forest");
    }
  }
}
