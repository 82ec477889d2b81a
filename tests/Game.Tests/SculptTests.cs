/*
 * Tests of the tool and machine components, each on its own small scene. Each test builds its
 * objects inside EngineLoop.BuildScene and sets serialized fields by reflection, as a scene file
 * would. It then drives the components either by calling their action, collider and animation
 * callbacks directly or by touches through the engine loop. It checks the resulting save state,
 * active flags, transforms, particle emission and animator flags. Most tests boot the app first so
 * that the managers exist; the polygon and rake tests build without booting. The helpers at the
 * end make a floor whose top is at y -1.5, a draggable dynamic object with a typed contact body,
 * and a metal piece with its renderer, steam and animator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class SculptTests : GameTestBase
{
  [Fact]
  public void PolygonBuildingIsTriangulatedIntoAMesh()
  {
    PolygonBuilding building = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject go = new GameObject("Building");
      go.transform.position = new Vector3(10, 0, 0);
      building = go.AddComponent<PolygonBuilding>();
      // An L: a 2x2 square with its top right quarter cut away.
      Vector2[] outline = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };
      // Each outline point is a child placed at world x 10 plus the outline's x, so the points sit
      // exactly on the L relative to the building at x 10.
      foreach (Vector2 p in outline)
        building.m_GroundVertexes.Add(Child(go, "P", new Vector3(10 + p.x, p.y, 0)).transform);
    });

    // The mesh is built from the same outline transforms the building holds.
    building.CreateMesh(building.m_GroundVertexes);
    Mesh mesh = building.GetComponent<MeshFilter>().sharedMesh;
    Assert.NotNull(building.GetComponent<MeshRenderer>());
    // The mesh has 12 vertices for the six outline points. Its triangles cover the L's area: the
    // 2x2 square of 4 less the 1x1 cut, which is 3.
    Assert.Equal(12, mesh.vertices.Length);
    Assert.Equal(3f, Area(mesh.vertices, mesh.triangles), 4);
    // Every UV lies within the unit square.
    Assert.All(mesh.uv, uv => Assert.True(uv.x >= 0 && uv.x <= 1 && uv.y >= 0 && uv.y <= 1));

    // The optimized build keeps the area of 3. Its vertex x values of 10 to 12 match the outline's
    // world positions, not offsets from the building.
    building.OptimizedMeshCreation(building.m_GroundVertexes, true);
    Mesh world = building.GetComponent<MeshFilter>().sharedMesh;
    Assert.Equal(3f, Area(world.vertices, world.triangles), 4);
    Assert.All(world.vertices, v => Assert.InRange(v.x, 10f, 12f));
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void SculptToolHitsTheSculptUntilItsStoneBreaksOff()
  {
    BootScene.Build(app => app.Intro = false);
    EngineLoop.Step(10);
    Sculpt sculpt = null;
    Transform stone = null, rotor = null;
    EngineLoop.BuildScene(() =>
    {
      Ground();
      GameObject s = new GameObject("Sculpt");
      s.transform.position = new Vector3(3, 0, 0);
      // The stone is the sculpt's only section, and three hits break one section off.
      stone = Child(s, "Stone", new Vector3(3, 1, 0)).transform;
      sculpt = s.AddComponent<Sculpt>();
      Set(sculpt, "m_Transforms", new List<Transform> { stone });
      Set(sculpt, "m_HitsCountForOneSection", 3);
      Set(sculpt, "m_HitParticles", ParticleType.RockShards);
      Set(s.AddComponent<SculptHitTarget>(), "m_Sculpt", sculpt);
      // The sculpt's body and the tool's contact body are both DynamicInteraction, the type that
      // lets the tool's blows meet the sculpt.
      Set(s.AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.DynamicInteraction);

      GameObject t = Draggable("Tool", PhysicsBodyType.DynamicInteraction);
      Transform offset = Child(t, "Offset", Vector3.zero).transform;
      rotor = Child(offset.gameObject, "Rotor", Vector3.zero).transform;
      SculptTool tool = t.AddComponent<SculptTool>();
      Set(tool, "m_OffsetTransform", offset);
      Set(tool, "m_RotorTransform", rotor);
      // The tip sits at (0.2, 0.3) from the rotor, so the blow's point is off the tool's centre.
      Set(tool, "m_HitPosition", Child(rotor.gameObject, "Tip", new Vector3(0.2f, 0.3f, 0)).transform);
    });
    EngineLoop.Step();

    // The finger goes down on the tool at the origin and drags it onto the sculpt at x 3.
    EngineLoop.TouchDown(0, Screen(Vector3.zero));
    EngineLoop.Step(5);
    EngineLoop.TouchMove(0, Screen(new Vector3(3, 0, 0)));
    EngineLoop.StepSeconds(0.3f);
    // The first blow lands, with chips where it hits.
    Assert.Equal(1, ((IntMicroSaveData)sculpt.GetState()).ValueI);
    Assert.True(stone.gameObject.activeSelf);
    Assert.NotNull(GameObject.Find("RockShards"));

    // Three more seconds held on the sculpt bring the count to the three hits of the section. The
    // stone is hidden, the count stays at 3 and the rotor is back at angle zero.
    EngineLoop.StepSeconds(3);
    Assert.True(sculpt.IsCrushed());
    Assert.False(stone.gameObject.activeSelf);
    Assert.Equal(3, ((IntMicroSaveData)sculpt.GetState()).ValueI);
    Assert.Equal(0f, rotor.localEulerAngles.z, 2);
    EngineLoop.TouchUp(0);
    EngineLoop.Step(5);

    // A reset puts the stone back; a loaded state breaks it off again.
    sculpt.ResetState();
    Assert.True(stone.gameObject.activeSelf);
    sculpt.ApplyState(new IntMicroSaveData { ValueI = 3 });
    Assert.False(stone.gameObject.activeSelf);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void RockSplitsStoneByStone()
  {
    BootScene.Build();
    EngineLoop.Step(10);
    RocksSplitting rock = null;
    GameObject[] stones = new GameObject[4], crystals = new GameObject[4];
    EngineLoop.BuildScene(() =>
    {
      Ground();
      // The template is the only object the rock's creator can make. It is placed far off at (-20,
      // 5) so it is not taken for the crystal the rock makes.
      GameObject template = Draggable<DiamondBehaviourModel>("Crystal", PhysicsBodyType.DynamicInteraction);
      template.transform.position = new Vector3(-20, 5, 0);
      Diamond diamond = template.AddComponent<Diamond>();
      Set(diamond, "m_Scale", Child(template, "Scale", Vector3.zero).transform);
      Set(diamond, "m_InitialScale", 1f);
      GameObject r = new GameObject("Rock");
      r.transform.position = new Vector3(0, 1, 0);
      CrystalsIC creator = r.AddComponent<CrystalsIC>();
      creator.SetPossibleObjects(new List<GameObject> { template });
      Set(rock = r.AddComponent<RocksSplitting>(), "m_Creator", creator);
      GameObject fall = Child(r, "FallPlace", new Vector3(3, 0, 0));
      Set(rock, "m_FallPlace", fall.AddComponent<PhysicsSingleCircle>());
      Set(rock, "m_ClickZone", r.AddComponent<PhysicsSingleCircle>());
      Set(rock, "m_DynamicZone", Child(r, "Zone", Vector3.zero).AddComponent<PhysicsSingleCircle>());
      // Four stones and four crystals are children at the rock's place, all active at the start.
      for (int i = 0; i < 4; i++)
      {
        stones[i] = Child(r, "Stone" + i, Vector3.zero);
        crystals[i] = Child(r, "Crystal" + i, Vector3.zero);
      }
      Set(rock, "m_Rocks", stones);
      Set(rock, "m_Crystals", crystals);
      Set(rock, "m_RockRushAnimation", r.AddComponent<Animation>());
      Set(rock, "m_RushEffectPositionTransform", r.transform);
      Set(rock, "m_RushRockAudio", new SoundType(null));
    });
    EngineLoop.Step();

    // The rock is pressed once before the blows are dealt.
    rock.ActionDown(Vector3.zero, 0);
    // Blow n hides stones 0 to n-1. After the second blow, stones 0 and 1 are off and 2 and 3 are
    // on, which is the check i >= hit.
    for (int hit = 1; hit <= 4; hit++)
    {
      rock.Hit(new Vector3(0, 1, 0));
      Assert.Equal(hit, ((IntMicroSaveData)rock.GetState()).ValueI);
      for (int i = 0; i < 4; i++)
        Assert.Equal(i >= hit, stones[i].activeSelf);
    }
    // The stones break first, so all crystals are still shown after four blows.
    Assert.All(crystals, c => Assert.True(c.activeSelf));

    // With the stones off, a blow splits off a small crystal that drops onto the ground by the fall place and lies still.
    rock.Hit(new Vector3(0, 1, 0));
    Assert.Equal(5, ((IntMicroSaveData)rock.GetState()).ValueI);
    // The made crystal is found by its name starting with Crystal%, which the template, named
    // Crystal, does not match.
    Diamond split = Array.Find(UnityEngine.Object.FindObjectsOfType<Diamond>(), d => d.name.StartsWith("Crystal%"));
    Assert.Equal(Diamond.DiamondSize.Small, split.GetSize());
    EngineLoop.StepSeconds(3);
    // The fall place sits at world (3, 1), so the crystal lands at about x 3 and comes to rest on
    // the floor's top at y -1.5.
    Assert.Equal(-1.5f, split.transform.position.y, 2);
    Assert.InRange(split.transform.position.x, 2.4f, 3.6f);
    // A crystal that has come to rest is no longer in the drop placement model.
    Assert.IsNotType<ObjectDropPlacementModel>(split.GetComponent<StandardDynamicBehaviourModel>().GetCurModel());

    // Loaded after ten blows: the stones are gone and the first two crystals broken off.
    rock.ApplyState(new IntMicroSaveData { ValueI = 10 });
    Assert.All(stones, st => Assert.False(st.activeSelf));
    Assert.Equal(new[] { false, false, true, true }, Array.ConvertAll(crystals, c => c.activeSelf));
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void MetalIsHeatedHammeredAndCooled()
  {
    BootScene.Build();
    EngineLoop.Step(10);
    Metal metal = null, other = null;
    KalveSH forge = null;
    Hammer hammer = null;
    Renderer renderer = null;
    GameObject horseshoe = null;
    EngineLoop.BuildScene(() =>
    {
      forge = new GameObject("Forge").AddComponent<KalveSH>();
      metal = MetalObject("Metal", new Vector3(2, 0, 0));
      renderer = (Renderer)Field(metal, "m_Renderer");
      // The second metal has no HammerHit, so it has nothing to become.
      other = MetalObject("Cold", new Vector3(4, 0, 0));
      horseshoe = new GameObject("Horseshoe");
      horseshoe.AddComponent<ObjectBase>();
      // The prefab stands at (50, 50). The copy is later found at the metal's place, so the made
      // object takes the metal's position.
      horseshoe.transform.position = new Vector3(50, 50, 0);
      Set(metal.gameObject.AddComponent<HammerHit>(), "m_Prefab", horseshoe);

      GameObject h = new GameObject("Hammer");
      hammer = h.AddComponent<Hammer>();
      Set(hammer, "m_OffsetTransform", Child(h, "Offset", Vector3.zero).transform);
      Set(hammer, "m_Animator", h.AddComponent<Animator>());
      Set(hammer, "m_InitialScale", 1f);
    });
    EngineLoop.Step();

    // In the forge the metal glows red and steams; it cannot be carried up while red.
    metal.OnSnappedSilent(forge);
    EngineLoop.StepSeconds(3);
    Assert.True(metal.m_IsRed);
    Assert.Equal(new Color32(255, 141, 141, 255), (Color32)renderer.material.GetColor("_Color"));
    Assert.Equal(new Color32(163, 37, 37, 0), (Color32)renderer.material.GetColor("_AddColor"));
    Assert.True(((ParticleSystem)Field(metal, "m_SteamParticle")).emission.enabled);
    // MetalAUM refuses mounting while the metal is red.
    Assert.False(metal.GetComponent<MetalAUM>().CanBeMounted(null));

    // Out of the forge it cools back after ten seconds.
    metal.OnReleased(forge);
    // The metal is still red at 9 seconds and cold at 13, which brackets the cool down.
    EngineLoop.StepSeconds(9);
    Assert.True(metal.m_IsRed);
    EngineLoop.StepSeconds(4);
    Assert.False(metal.m_IsRed);
    Assert.Equal(new Color32(255, 255, 255, 255), (Color32)renderer.material.GetColor("_Color"));
    Assert.True(metal.GetComponent<MetalAUM>().CanBeMounted(null));

    // A held hammer beats metal that has something to become into it; other metal is only hit.
    hammer.ActionDown(Vector3.zero, 0);
    hammer.ColliderEnters(other.GetComponent<PhysicsBody>());
    Assert.False(hammer.GetComponent<Animator>().GetBool("Hit"));
    hammer.ColliderEnters(metal.GetComponent<PhysicsBody>());
    Assert.True(hammer.GetComponent<Animator>().GetBool("Hit"));
    EngineLoop.StepSeconds(1.6f);
    // After 1.6 seconds the metal is destroyed, so Unity's == null holds. A Horseshoe% copy stands
    // at the metal's place, and the Hit flag is off again.
    Assert.True(metal == null);
    GameObject made = Array.Find(UnityEngine.Object.FindObjectsOfType<ObjectBase>(), o => o.name.StartsWith("Horseshoe%")).gameObject;
    Assert.Equal(new Vector3(2, 0, 0), made.transform.position);
    Assert.False(hammer.GetComponent<Animator>().GetBool("Hit"));
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void DiamondMachinesChangeShapeAndColour()
  {
    BootScene.Build();
    EngineLoop.Step(10);
    DiamondShapeChanger shaper = null;
    DiamondColorChanger colourer = null;
    DiamondColorChangerBottle bottle = null;
    Diamond diamond = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject s = new GameObject("Shaper");
      shaper = s.AddComponent<DiamondShapeChanger>();
      Transform spot = Child(s, "Spot", Vector3.zero).transform;
      Set(shaper, "m_SnapTransforms", new List<Transform> { spot });
      Transform icons = Child(s, "Icons", Vector3.zero).transform;
      for (int i = 0; i < 3; i++)
        Child(icons.gameObject, "Icon" + i, Vector3.zero);
      Set(shaper, "m_ShapeIconParent", icons);
      Set(shaper, "m_Animation", s.AddComponent<Animation>());
      Set(shaper, "m_Button", Child(s, "Button", Vector3.zero).transform);
      DiamondShapeChangerDoor doors = Child(s, "Doors", Vector3.zero).AddComponent<DiamondShapeChangerDoor>();
      OptiTwoStateAnimationController doorAnimation = doors.gameObject.AddComponent<OptiTwoStateAnimationController>();
      Animation doorClip = doors.gameObject.AddComponent<Animation>();
      // The doors' clip is half a second long.
      doorClip.clip = new AnimationClip { name = "Doors", m_Length = 0.5f };
      Set(doorAnimation, "m_Animation", doorClip);
      Set(doors, "m_Animation", doorAnimation);
      Set(doors, "m_ColliderOpen", Child(doors.gameObject, "Open", Vector3.zero).AddComponent<PhysicsSingleCircle>());
      Set(doors, "m_ColliderClose", Child(doors.gameObject, "Close", Vector3.zero).AddComponent<PhysicsSingleCircle>());
      Set(shaper, "m_Doors", doors);

      // The diamond sits in the shaper's spot, so the press finds it there.
      GameObject d = Child(spot.gameObject, "Diamond", Vector3.zero);
      d.AddComponent<Snapper>();
      diamond = d.AddComponent<Diamond>();
      Set(diamond, "m_Scale", Child(d, "Scale", Vector3.zero).transform);
      Set(diamond, "m_InitialScale", 2f);

      GameObject c = new GameObject("Colourer");
      colourer = c.AddComponent<DiamondColorChanger>();
      Set(colourer, "m_SnapTransforms", new List<Transform> { Child(c, "Spot", Vector3.zero).transform });
      foreach (string water in new[] { "m_FrontWater", "m_BackWater1", "m_BackWater2" })
        Set(colourer, water, Child(c, water, Vector3.zero).AddComponent<MeshRenderer>());
      Set(colourer, "m_Bubbles", Child(c, "Bubbles", Vector3.zero).AddComponent<ParticleSystem>());
      Set(colourer, "m_Steam", Child(c, "Steam", Vector3.zero).AddComponent<ParticleSystem>());
      Set(colourer, "m_Animation", c.AddComponent<Animation>());
      bottle = Child(c, "Bottle", Vector3.zero).AddComponent<DiamondColorChangerBottle>();
      Set(bottle, "m_Changer", colourer);
      Set(bottle, "m_Animation", bottle.gameObject.AddComponent<Animation>());
      Set(bottle, "m_FrontColor", new Color(1, 0, 0, 1));
      Set(bottle, "m_BackColor", new Color(0.5f, 0, 0, 1));
      Set(bottle, "m_ColorType", Diamond.DiamondColors.Red);
    });
    EngineLoop.Step();
    diamond.CreateDiamond(1, Diamond.DiamondColors.Purple);
    diamond.ChangeSize(Diamond.DiamondSize.Big);
    Transform scale = (Transform)Field(diamond, "m_Scale");
    // With an initial scale of 2, the Big size gives the scale transform a local scale of 3 on
    // each axis.
    Assert.Equal(Vector3.one * 3, scale.localScale);

    // The shape selector wraps around its icons; the machine press starts a change that the clip's key frame ends.
    shaper.SetShapeType(-1);
    // With three icons, -1 wraps to the last index, 2.
    Assert.Equal(2, shaper.GetShapeType());
    shaper.ActionDown(Vector3.zero, 0);
    Assert.True(shaper.IsInProcess());
    // The Change key frame applies the shape. The diamond takes shape 3 for the selected index 2,
    // keeps its colour, and gets a new last child under the scale named from shape and colour.
    shaper.AnimationKeyFrame("Change");
    Assert.Equal(3, diamond.GetShape());
    Assert.Equal(Diamond.DiamondColors.Purple, diamond.GetColor());
    Assert.StartsWith("Diamond_3_Purple", scale.GetChild(scale.childCount - 1).name);
    EngineLoop.StepSeconds(1);
    // One second lets the change finish, which ends the process.
    Assert.False(shaper.IsInProcess());

    // In the colour machine a bottle tints the water and the clip's key frame recolours the diamond.
    diamond.transform.SetParent(colourer.GetSnapTransform(0), false);
    // The diamond now sits in the colourer's spot, so pressing the shaper starts nothing.
    shaper.ActionDown(Vector3.zero, 0);
    Assert.False(shaper.IsInProcess());
    bottle.ActionDown(Vector3.zero, 0);
    // The bottle is pressed, and then the water is tweened toward the bottle's colours.
    colourer.TweenColors();
    EngineLoop.StepSeconds(1);
    // The tint ends on the bottle's colours.
    MeshRenderer front = (MeshRenderer)Field(colourer, "m_FrontWater");
    Assert.Equal(new Color(1, 0, 0, 1), front.material.color);
    // The front water ends on the bottle's front colour and the back water on its back colour.
    Assert.Equal(new Color(0.5f, 0, 0, 1), ((MeshRenderer)Field(colourer, "m_BackWater2")).material.color);
    // Change gives the diamond the bottle's colour type, Red, and keeps its shape 3.
    colourer.Change();
    Assert.Equal(Diamond.DiamondColors.Red, diamond.GetColor());
    Assert.Equal(3, diamond.GetShape());

    // Saved and loaded, the water takes the bottle's colour again.
    StateMicroSaveData state = colourer.GetState();
    // The front water is whitened between save and load, so the red that follows can only come
    // from the applied state.
    front.material.color = new Color(1, 1, 1, 1);
    colourer.ApplyState(state);
    Assert.Equal(new Color(1, 0, 0, 1), front.material.color);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void RakeShedsLeavesOnlyWhileItMovesOnTheLawn()
  {
    RakeOnGrass rake = null;
    ParticleSystem leaves = null;
    PhysicsBody lawn = null;
    EngineLoop.BuildScene(() =>
    {
      lawn = new GameObject("Lawn").AddComponent<PhysicsSingleCircle>();
      Set(lawn, "m_Type", PhysicsBodyType.Lawn);
      rake = new GameObject("Rake").AddComponent<RakeOnGrass>();
      leaves = Child(rake.gameObject, "Leaves", Vector3.zero).AddComponent<ParticleSystem>();
      Set(rake, "m_Particles", leaves);
    });
    EngineLoop.Step();

    // Each step judges the move made before it.
    rake.ActionDown(Vector3.zero, 0);
    // The two moves off the lawn, 0 to 0.5 and 0.5 to 1, leave the leaves off.
    rake.ActionStay(new Vector3(0.5f, 0, 0));
    rake.ActionStay(new Vector3(1, 0, 0));
    Assert.False(leaves.emission.enabled);
    rake.ColliderEnters(lawn);
    // After entering the lawn, the move from 1 to 1.5 turns the leaves on.
    rake.ActionStay(new Vector3(1.5f, 0, 0));
    Assert.True(leaves.emission.enabled);
    rake.ActionStay(new Vector3(1.5f, 0, 0));
    // Two stays at 1.5 make no move, so the leaves go off.
    rake.ActionStay(new Vector3(1.5f, 0, 0));
    Assert.False(leaves.emission.enabled);
    rake.ActionStay(new Vector3(2, 0, 0));
    rake.ColliderExits(lawn);
    // The step to 2 is followed by leaving the lawn, so the move to 2.5 is judged off the lawn and
    // the leaves stay off.
    rake.ActionStay(new Vector3(2.5f, 0, 0));
    Assert.False(leaves.emission.enabled);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void DrillWorksWithACharacterOnIt()
  {
    BootScene.Build();
    EngineLoop.Step(10);
    DrillBehaviourModel drill = null;
    DrillCharacterSnapperHolder holder = null;
    Transform model = null, spot = null;
    ParticleSystem dust = null;
    GameObject dwarf = null;
    EngineLoop.BuildScene(() =>
    {
      Ground();
      GameObject d = new GameObject("Drill");
      d.transform.position = new Vector3(0, 1, 0);
      d.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
      d.AddComponent<DynamicPosition>();
      d.AddComponent<ObjectBottom>();
      GroundDrill ground = d.AddComponent<GroundDrill>();
      holder = d.AddComponent<DrillCharacterSnapperHolder>();
      holder.SetParameters(ScriptableObject.CreateInstance<DataSnapperHolder>());
      spot = Child(d, "Spot", new Vector3(0, 1, 0)).transform;
      Set(holder, "m_SnapTransforms", new List<Transform> { spot });
      Set(holder, "m_SnapperBody", d.AddComponent<PhysicsSingleCircle>());
      Set(holder, "m_GroundDrill", ground);
      drill = d.AddComponent<DrillBehaviourModel>();
      model = Child(d, "Model", new Vector3(0, 1, 0)).transform;
      dust = Child(d, "Dust", new Vector3(0, 1, 0)).AddComponent<ParticleSystem>();
      Set(drill, "m_Snapper", holder);
      Set(drill, "m_ModelTransform", model);
      Set(drill, "m_Particles", dust);

      dwarf = Draggable("Dwarf", PhysicsBodyType.Snapper);
      // The dwarf starts at (4, -1.5), away from the drill, and carries a Snapper body and an
      // animator for its drilling flag.
      dwarf.transform.position = new Vector3(4, -1.5f, 0);
      dwarf.AddComponent<Snapper>();
      Set(dwarf.AddComponent<CharacterAnimator>(), "m_Animator", dwarf.AddComponent<Animator>());
    });
    EngineLoop.Step();
    // Dust emission is turned off first, so any emission seen later is the drill's doing.
    dust.EnableEmission(false);

    // A character mounting the drill is snapped onto it; the drill drops to the ground and works there: the
    // character drills, dust flies, the model shakes.
    holder.Snap(dwarf.GetComponent<Snapper>());
    Assert.Same(spot, dwarf.transform.parent);
    EngineLoop.StepSeconds(2);
    // The drill starts at y 1 and within two seconds rests on the floor's top at -1.5 in its
    // working model.
    Assert.Equal(-1.5f, drill.transform.position.y, 2);
    Assert.IsType<DrillToolWorkingIdlePlacementModel>(drill.GetCurModel());
    Assert.True(dwarf.GetComponent<Animator>().GetBool("GroundDrill"));
    Assert.True(dust.emission.enabled);
    EngineLoop.Step(3);
    Assert.NotEqual(Vector3.zero, model.localPosition);
    // Three more frames shake the model away from its rest place, though by no more than 0.02 in
    // x.
    Assert.InRange(model.localPosition.x, -0.02f, 0.02f);

    // Without a character it stands still.
    dwarf.transform.SetParent(null);
    // With the dwarf unparented, the idle ground model is chosen by name. It puts the model back
    // at its rest place and stops the dust.
    drill.CreatePlacementModel("IdleGround");
    Assert.IsType<DrillToolIdleGroundPlacementModel>(drill.GetCurModel());
    Assert.Equal(Vector3.zero, model.localPosition);
    Assert.False(dust.emission.enabled);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void BrushAndCombGroomWhereTheyAreRubbed()
  {
    BootScene.Build();
    EngineLoop.Step(10);
    HorseBrush brush = null;
    PhysicsBody horse = null;
    Transform hair = null;
    Comb comb = null;
    CharacterEmotions pony = null;
    EngineLoop.BuildScene(() =>
    {
      pony = Child(new GameObject("Pony"), "Face", new Vector3(10, 0, 0)).AddComponent<CharacterEmotions>();
      // The pony's face and its Hairs body both sit at (10, 0), and the comb's teeth are 0.3 from
      // them.
      Set(Child(pony.gameObject, "Mane", new Vector3(10, 0, 0)).AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.Hairs);
      comb = Child(new GameObject("Comb"), "Teeth", new Vector3(10.3f, 0, 0)).AddComponent<Comb>();
      Set(comb, "m_Circle", comb.gameObject.AddComponent<PhysicsSingleCircle>());
      Set(comb, "m_Sound", new SoundType(MountainSounds.Floor2.LawnMover));
      GameObject h = new GameObject("Horse");
      h.AddComponent<ObjectBase>();
      horse = h.AddComponent<PhysicsSingleCircle>();
      // The horse body has HorseBrushEffect, and its Hair child carries the hair controller and
      // the particle system that the brush turns on.
      h.AddComponent<HorseBrushEffect>();
      hair = Child(h, "Hair", Vector3.zero).transform;
      hair.gameObject.AddComponent<HorseHairController>();
      hair.gameObject.AddComponent<ParticleSystem>();
      brush = new GameObject("Brush").AddComponent<HorseBrush>();
      Set(brush, "m_Sound", new SoundType(MountainSounds.Floor2.LawnMover));
    });
    EngineLoop.Step();
    ParticleSystem hairs = hair.GetComponent<ParticleSystem>();

    brush.ActionDown(Vector3.zero, 0);
    brush.ColliderEnters(horse);
    brush.transform.position = new Vector3(0.5f, 0.2f, 0);
    // On the horse, a stay after a move emits hair and puts the hair emitter at the brush's
    // position, (0.5, 0.2).
    brush.ActionStay(brush.transform.position);
    Assert.True(hairs.emission.enabled);
    Assert.Equal(new Vector3(0.5f, 0.2f, 0), hair.position);
    // Held still, the hair stops flying; taken off the horse, it stays stopped.
    brush.ActionStay(brush.transform.position);
    Assert.False(hairs.emission.enabled);
    brush.transform.position = new Vector3(1, 0.2f, 0);
    brush.ActionStay(brush.transform.position);
    // Moving to x 1 turns the emission back on.
    Assert.True(hairs.emission.enabled);
    brush.ColliderExits(horse);
    // Leaving the horse turns the emission off at once.
    Assert.False(hairs.emission.enabled);

    // A comb through the mane pleases the pony once per stroke.
    comb.ActionDown(comb.transform.position, 0);
    // The first stay within the mane's reach makes the pony show Pleasure.
    comb.ActionStay(comb.transform.position);
    Assert.Equal(ExpressionType.Pleasure, Field(pony, "m_CurrentExpression"));
    EngineLoop.StepSeconds(1.5f);
    comb.ActionStay(comb.transform.position);
    // After 1.5 seconds the expression is back to Default. A second stay within the same stroke
    // does not bring Pleasure back.
    Assert.Equal(ExpressionType.Default, Field(pony, "m_CurrentExpression"));
    comb.ActionUp(comb.transform.position);
    comb.ActionDown(comb.transform.position, 0);
    // Lifting and pressing again starts a new stroke, which pleases the pony again.
    comb.ActionStay(comb.transform.position);
    Assert.Equal(ExpressionType.Pleasure, Field(pony, "m_CurrentExpression"));
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void FingerPushesTheLawnMowerOverTheLawn()
  {
    BootScene.Build(app => app.Intro = false);
    EngineLoop.Step(10);
    ParticleSystem grass = null;
    GameObject mower = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject l = new GameObject("Lawn");
      l.transform.position = new Vector3(3, 0, 0);
      Set(l.AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.Lawn);
      Ground();
      mower = Draggable("Mower", PhysicsBodyType.LawnMover);
      LawnMower m = mower.AddComponent<LawnMower>();
      Set(m, "m_Animation", mower.AddComponent<Animation>());
      Set(m, "m_Wheel1", Child(mower, "Wheel1", Vector3.zero).transform);
      Set(m, "m_Wheel2", Child(mower, "Wheel2", Vector3.zero).transform);
      grass = Child(mower, "Grass", Vector3.zero).AddComponent<ParticleSystem>();
      Set(mower.AddComponent<LawnMoverInteractionComponent>(), "m_Particles", grass);
    });
    EngineLoop.Step();

    // The finger goes down on the mower at the origin. Off the lawn no grass flies and the idle
    // clip runs at speed 2.
    EngineLoop.TouchDown(0, Screen(Vector3.zero));
    EngineLoop.Step(5);
    Assert.False(grass.emission.enabled);
    Animation clip = (Animation)Field(mower.GetComponent<LawnMower>(), "m_Animation");
    Assert.Equal(2f, clip["LawnMowerIdle"].speed);
    // Dragging the mower onto the lawn at x 3 cuts: after a second the grass flies and the clip
    // runs at speed 5.
    EngineLoop.TouchMove(0, Screen(new Vector3(3, 0, 0)));
    EngineLoop.StepSeconds(1);
    // On the lawn it cuts: grass flies and the mower runs fast.
    Assert.True(grass.emission.enabled);
    Assert.Equal(5f, clip["LawnMowerIdle"].speed);
    // Dragging it back to x -3, off the lawn, stops the grass and returns the clip to speed 2.
    EngineLoop.TouchMove(0, Screen(new Vector3(-3, 0, 0)));
    EngineLoop.StepSeconds(1);
    Assert.False(grass.emission.enabled);
    Assert.Equal(2f, clip["LawnMowerIdle"].speed);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(2);
    // Let go, it falls onto the floor and stops.
    Assert.Equal(-1.5f, mower.transform.position.y, 2);
    Assert.Empty(EngineLoop.Errors);
  }

  // A floor of the world for objects to fall on (top at y -1.5).
  static void Ground()
  {
    GameObject floor = new GameObject("Floor");
    floor.layer = 15;
    // The box is centred at y -2 and is 1 high, so its top is at -2 + 0.5 = -1.5. Layer 15 matches
    // the ground of the shared Scene helper.
    floor.transform.position = new Vector3(0, -2, 0);
    floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
  }

  // A dynamic object at the origin that a finger can drag, with a second body of the given type that meets others.
  static GameObject Draggable(string name, PhysicsBodyType contact)
  {
    // The standard behaviour model is used unless a test asks for another.
    return Draggable<StandardDynamicBehaviourModel>(name, contact);
  }

  static GameObject Draggable<T>(string name, PhysicsBodyType contact) where T : BehaviourModelBase
  {
    GameObject go = new GameObject(name);
    go.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    go.AddComponent<DynamicPosition>();
    go.AddComponent<T>();
    // The root body keeps its default type. The contact child's type is set by reflection, so that
    // it meets bodies of that type.
    go.AddComponent<PhysicsSingleCircle>();
    Set(Child(go, "Contact", Vector3.zero).AddComponent<PhysicsSingleCircle>(), "m_Type", contact);
    return go;
  }

  static Metal MetalObject(string name, Vector3 position)
  {
    GameObject go = new GameObject(name);
    go.tag = "Metal";
    go.transform.position = position;
    go.AddComponent<PhysicsSingleCircle>();
    Metal metal = go.AddComponent<Metal>();
    go.AddComponent<MetalAUM>();
    Set(metal, "m_Animator", go.AddComponent<Animator>());
    // The steam and body children are placed at the metal's world position, since Child takes a
    // world point.
    Set(metal, "m_SteamParticle", Child(go, "Steam", position).AddComponent<ParticleSystem>());
    Set(metal, "m_Renderer", Child(go, "Body", position).AddComponent<MeshRenderer>());
    return metal;
  }
}
