/*
 * Rendering tests: each scene is set up inside EngineLoop.BuildScene and then stepped, or its
 * method called directly. The checks read the resulting meshes, materials, transforms and vertex
 * data. They cover sprite-to-mesh conversion, SVG and polygon children combined into one mesh, the
 * arc bend of SVG vertices, the clamped line end of BodyLineRoughtificator, and a timed emitter
 * with no bursts. Manager and SpriteChild build the OptimizationManager and the atlas sprites that
 * the first test needs; Manager is also used by the second. Each test ends by checking that
 * EngineLoop recorded no errors.
 */
using System;
using SVGImporter;
using UnityEngine;
using Xunit;
using static Scene;

public class RenderTests : GameTestBase
{
  [Fact]
  public void OptimizationManagerTurnsSpritesIntoMeshesAtStart()
  {
    SpriteRenderer plain = null, flipped = null, skipped = null, loose = null;
    OptimizationManager manager = null;
    EngineLoop.BuildScene(() =>
    {
      manager = Manager();
      GameObject root = new GameObject("Sprites");
      Set(root.AddComponent<InstantSpriteToMeshOptimization>(), "m_Type", OptimizedSpriteMaterialType.SkirtSprite);
      plain = SpriteChild(root, "Plain", new Color(1, 0, 0, 1));
      flipped = SpriteChild(root, "Flipped", Color.white);
      flipped.flipX = true;
      skipped = SpriteChild(root, "Skipped", Color.white);
      skipped.gameObject.AddComponent<InstantSpriteToMeshSkip>();
      loose = SpriteChild(root, "Loose", Color.white);
      // Overrides the packed flag that SpriteChild sets, making this the one sprite outside an
      // atlas.
      Set(loose.sprite, "m_Packed", false);
    });
    Material skirt = manager.GetSpriteMaterial(OptimizedSpriteMaterialType.SkirtSprite);
    // Already after the scene is built, with no step taken, the skirt material uses the texture of
    // the skirt example sprite.
    Assert.Same(Field(manager, "m_SkirtSourceExample") is Sprite s ? s.texture : null, skirt.mainTexture);

    // The conversion happens on this one frame.
    EngineLoop.Step();

    // A 200x100 pixel sprite at 100 pixels per unit with a centred pivot: a 2x1 quad of two triangles.
    GameObject mesh = plain.gameObject;
    Assert.Null(mesh.GetComponent<SpriteRenderer>());
    Mesh m = mesh.GetComponent<MeshFilter>().sharedMesh;
    Assert.Equal(new[] { new Vector3(-1, 0.5f, 0), new Vector3(1, 0.5f, 0), new Vector3(-1, -0.5f, 0), new Vector3(1, -0.5f, 0) }, m.vertices);
    // The two triangles, 0-1-3 and 3-2-0, split the quad along its top-left to bottom-right
    // diagonal.
    Assert.Equal(new[] { 0, 1, 3, 3, 2, 0 }, m.triangles);
    // Every vertex colour carries the renderer's red.
    Assert.All(m.colors32, c => Assert.Equal((Color32)new Color(1, 0, 0, 1), c));
    Assert.Same(skirt, mesh.GetComponent<MeshRenderer>().sharedMaterial);
    // A flip becomes a half turn of the mesh.
    Assert.Equal(180f, flipped.transform.localEulerAngles.y, 3);
    // The flip does not become a negative x scale.
    Assert.Equal(1f, flipped.transform.localScale.x);
    // The skip marker keeps this sprite as a SpriteRenderer.
    Assert.NotNull(skipped.GetComponent<SpriteRenderer>());
    Assert.Null(skipped.GetComponent<MeshFilter>());
    // A sprite outside an atlas is left as it is.
    Assert.NotNull(loose.GetComponent<SpriteRenderer>());
    Assert.Null(loose.GetComponent<MeshFilter>());
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void SvgAndPolygonChildrenAreCombinedIntoOneMesh()
  {
    GameObject root = null;
    EngineLoop.BuildScene(() =>
    {
      Manager();
      root = new GameObject("Combined");
      InstantSvgPolygonToMeshOptimization optimization = root.AddComponent<InstantSvgPolygonToMeshOptimization>();
      Set(optimization, "m_Svg", true);
      Set(optimization, "m_PolygonBuilding", true);
      Set(optimization, "m_ColorPolygonBuilding", true);

      GameObject svg = Child(root, "Svg", new Vector3(10, 0, 1));
      svg.AddComponent<SVGRenderer>();
      Mesh triangle = new Mesh();
      triangle.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) };
      triangle.triangles = new[] { 0, 1, 2 };
      // The vertex colours are white, so the red expected at vertex 0 has to come from the
      // material colour.
      triangle.colors32 = new Color32[] { Color.white, Color.white, Color.white };
      svg.AddComponent<MeshFilter>().sharedMesh = triangle;
      Material tint = Resources.Load<Material>("Materials/Tint");
      tint.color = new Color(1, 0, 0, 1);
      svg.AddComponent<MeshRenderer>().sharedMaterial = tint;

      GameObject colored = Child(root, "Colored", new Vector3(0, 5, 0));
      ColorPolygon polygon = colored.AddComponent<ColorPolygon>();
      // Six points outlining an L: a 2 by 2 square with its 1 by 1 top-right corner missing.
      Set(polygon, "m_Points", new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) });
      // A renderer with no mesh adds nothing.
      Child(root, "Empty", new Vector3(0, 0, 2)).AddComponent<SVGRenderer>();
      Set(polygon, "m_Color", new Color(0, 0, 1, 1));
    });

    EngineLoop.Step();

    // Children are taken from the farthest (highest z) first; their points are placed by their transforms and
    // the second child's triangles are shifted past the first one's vertices.
    Mesh mesh = root.GetComponent<MeshFilter>().sharedMesh;
    Vector3[] v = mesh.vertices;
    // 9 = 3 triangle vertices + 6 polygon points.
    Assert.Equal(9, v.Length);
    Assert.Equal(new Vector3(10, 0, 1), v[0]);
    Assert.Equal(new Vector3(11, 0, 1), v[1]);
    // Take polygon point 2, (2, 1), as vertex 5; its child's offset (0, 5, 0) moves it to (2, 6,
    // 0).
    Assert.Equal(new Vector3(2, 6, 0), v[5]);
    int[] t = mesh.triangles;
    Assert.Equal(new[] { 0, 1, 2 }, new[] { t[0], t[1], t[2] });
    // 15 indices = 3 for the triangle + 12 for the polygon's 6 - 2 = 4 triangles, all pointing at
    // vertices 3 to 8.
    Assert.Equal(15, t.Length);
    Assert.All(new ArraySegment<int>(t, 3, 12), i => Assert.InRange(i, 3, 8));
    // The concave outline is covered exactly: an L of area 3.
    Assert.Equal(3f, Area(v, t, 3), 3);
    Assert.Equal((Color32)new Color(1, 0, 0, 1), mesh.colors32[0]);
    // The last vertex belongs to the polygon and has its blue colour.
    Assert.Equal((Color32)new Color(0, 0, 1, 1), mesh.colors32[8]);
    Assert.Same(OptimizationManager.Instance.GetSvgMaterial(), root.GetComponent<MeshRenderer>().sharedMaterial);
    // The optimization component removes itself once the mesh is built.
    Assert.Null(root.GetComponent<InstantSvgPolygonToMeshOptimization>());
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void ArcModifierBendsTheLayerPointsAroundItsCentre()
  {
    SVGRenderer renderer = null;
    ArcModifier arc = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject svg = new GameObject("Svg");
      renderer = svg.AddComponent<SVGRenderer>();
      arc = svg.AddComponent<ArcModifier>();
      arc.m_Center = Child(svg, "Center", new Vector3(2, 0, 0)).transform;
      arc.m_Power = 0.01f;
    });
    // The layers are built outside the scene and passed straight to PrepareForRendering.
    SVGLayer[] layers = { new SVGLayer { shapes = new[] { new SVGShape { vertices = new[] { new Vector2(2, 0), new Vector2(12, 0), new Vector2(-8, 1) } } } } };

    renderer.PrepareForRendering(layers, false);
    // Each point drops by the power times the square of its x distance from the centre (2, 0). (2,
    // 0) stays put. (12, 0) and (-8, 1) are both 10 away, so each drops 0.01 * 100 = 1.
    Assert.Equal(new[] { new Vector2(2, 0), new Vector2(12, -1), new Vector2(-8, 0) }, layers[0].shapes[0].vertices);

    // A disabled modifier or one with no centre leaves the points alone.
    arc.enabled = false;
    renderer.PrepareForRendering(layers, false);
    arc.enabled = true;
    arc.m_Center = null;
    renderer.PrepareForRendering(layers, false);
    // Still -1 and not -2 after two more calls, so neither call bent the points.
    Assert.Equal(new Vector2(12, -1), layers[0].shapes[0].vertices[1]);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void RoughtificatorKeepsTheLineEndUnderTheActivePointWithinItsLimits()
  {
    Transform pre = null, active = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject body = new GameObject("Body");
      body.transform.position = new Vector3(5, 0, 0);
      pre = Child(body, "Pre", new Vector3(5, 1, 0.5f)).transform;
      active = Child(body, "Active", new Vector3(5, -1, 0)).transform;
      BodyLineRoughtificator line = body.AddComponent<BodyLineRoughtificator>();
      Set(line, "m_Pre", pre);
      Set(line, "m_Active", active);
      Set(line, "m_PreLimitation", new Vector2(-1, 1));
    });
    // One frame runs with the starting positions before active is moved.
    EngineLoop.Step();

    active.position = new Vector3(5.5f, -3, 0);
    EngineLoop.Step();
    // The pre point's local x follows active's x relative to the body at x = 5, clamped to [-1,
    // 1]. 5.5 gives 0.5; 9 gives 4, clamped to 1; 0 gives -5, clamped to -1. Its y and z stay 1
    // and 0.5.
    Assert.Equal(new Vector3(0.5f, 1, 0.5f), pre.localPosition);
    active.position = new Vector3(9, -3, 0);
    EngineLoop.Step();
    Assert.Equal(new Vector3(1, 1, 0.5f), pre.localPosition);
    active.position = new Vector3(0, 0, 0);
    EngineLoop.Step();
    Assert.Equal(new Vector3(-1, 1, 0.5f), pre.localPosition);
    Assert.Empty(EngineLoop.Errors);
  }

  [Fact]
  public void ATimedEmitterWithNoBurstsLetsTheGameRunOn()
  {
    ParticleSystem particles = null;
    EngineLoop.BuildScene(() =>
    {
      GameObject go = new GameObject("Emitter");
      particles = go.AddComponent<ParticleSystem>();
      Set(go.AddComponent<TimedParticleEmiter>(), "m_Particles", particles);
    });

    // An empty list waits a frame each round instead of spinning within one.
    EngineLoop.StepSeconds(1);
    // With no bursts, the system is never played.
    Assert.False(particles.isPlaying);
    Assert.Empty(EngineLoop.Errors);
  }

  static OptimizationManager Manager()
  {
    OptimizationManager manager = new GameObject("OptimizationManager").AddComponent<OptimizationManager>();
    // The four source materials are loaded from Resources under the same names as the fields they
    // fill.
    foreach (string name in new[] { "m_SpriteSourceMaterial", "m_SpriteSkirtSourceMaterial", "m_SvgSourceMaterial", "m_ClothesTraf2" })
      Set(manager, name, Resources.Load<Material>("Materials/" + name));
    Set(manager, "m_SpriteSourceExample", Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero));
    // The two example sprites get textures of different sizes, 4 and 8, so the first test can tell
    // which one the skirt material took.
    Set(manager, "m_SkirtSourceExample", Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero));
    return manager;
  }

  static SpriteRenderer SpriteChild(GameObject parent, string name, Color color)
  {
    SpriteRenderer renderer = Child(parent, name, Vector3.zero).AddComponent<SpriteRenderer>();
    // Only a 200 by 100 rect of the 256 by 128 texture is used, with a centred pivot.
    // Sprite.Create's default of 100 pixels per unit gives the 2 by 1 quad the first test expects.
    Sprite sprite = Sprite.Create(new Texture2D(256, 128), new Rect(0, 0, 200, 100), new Vector2(0.5f, 0.5f));
    // A sprite of the scene comes from a packed atlas.
    Set(sprite, "m_Packed", true);
    renderer.sprite = sprite;
    renderer.color = color;
    return renderer;
  }
}
