/*
 * Builds liquid containers and the objects around them from bare objects and Data assets, then
 * moves them with simulated touches and reads fill rates, colours, effects and saved states. The
 * objects include taps, a sink, a pipe, a toilet cord, dirt and a sponge, soap, a bath, a shower,
 * a towel, a waterfall, a drinking child and a bubble machine. Data's give and take lists decide
 * which container types may pass liquid, and MakeContainer, MakeCup, MakeKid and MakeTub assemble
 * the recurring pieces. Objects whose components need fields are switched on only after those are
 * filled, and two frames run before the first touch. Fill rates are percents of m_MaxValue, so one
 * amount moves different percents in containers of different sizes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class LiquidTests : GameTestBase
{
  /// <summary>
  /// The type lists are copied into new lists, so arrays such as none, small and source can be
  /// shared between calls.
  /// </summary>
  private static DataLiquidContainer Data(float max, LiquidContainerType type, LiquidContainerType[] giveTo, LiquidContainerType[] takeFrom)
  {
    DataLiquidContainer data = ScriptableObject.CreateInstance<DataLiquidContainer>();
    data.m_MaxValue = max;
    data.m_ContainerType = type;
    data.m_CanGiveTo = new List<LiquidContainerType>(giveTo);
    data.m_CanTakeFrom = new List<LiquidContainerType>(takeFrom);
    return data;
  }

  // A draggable container whose liquid body meets other containers' bodies.
  private static T MakeContainer<T>(string name, Vector3 position, DataLiquidContainer data) where T : LiquidContainer
  {
    // MakeDynamic gives the object a child named Body, which becomes the liquid body through which
    // it meets other containers. The root serves as both centre and rotator.
    DynamicObject d = MakeDynamic(name, position, PhysicsBodyType.DynamicInteraction);
    T liquid = d.gameObject.AddComponent<T>();
    liquid.SetParameters(data);
    Set(liquid, "m_PhysicsBody", d.transform.Find("Body").GetComponent<PhysicsBody>());
    Set(liquid, "m_CenterTransform", d.transform);
    Set(liquid, "m_RotatorTransform", d.transform);
    return liquid;
  }

  [Fact]
  public void PouringFromAJugFillsACupAndMixesTheColours()
  {
    Boot();
    // Jug holds 1 unit and gives only to small containers; the cup holds 0.5 and takes only from
    // source containers. The half-full cup lacks 0.25 units, and taking them drops the jug from
    // 100 to 75 while it keeps pure red.
    LiquidContainer jug = MakeContainer<LiquidContainer>("Jug", new Vector3(0, 0, 0), Data(1f, LiquidContainerType.FoodSourceContainer,
      new[] { LiquidContainerType.FoodSmallContainer }, new LiquidContainerType[0]));
    LiquidContainer cup = MakeContainer<LiquidContainer>("Cup", new Vector3(4, 0, 0), Data(0.5f, LiquidContainerType.FoodSmallContainer,
      new LiquidContainerType[0], new[] { LiquidContainerType.FoodSourceContainer }));
    EngineLoop.Step(2);
    jug.Fill(100, new Color(1, 0, 0, 1));
    cup.Fill(50, new Color(0, 0, 1, 1));

    // The jug is dragged onto the cup and held there to pour; the cup ends full with both red and
    // blue in its colour.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 3, 20);

    Assert.Equal(100, cup.GetLiquidFillRate());
    Assert.Equal(75, jug.GetLiquidFillRate());
    Color mixed = cup.GetColor();
    Assert.True(mixed.r > 0.3f && mixed.b > 0.3f, mixed.ToString());
    Assert.Equal(new Color(1, 0, 0, 1), jug.GetColor());
    NoErrors();
  }

  [Fact]
  public void AnUnlimitedSourceGivesWithoutEndAndAnUnlimitedDrainTakesWithoutEnd()
  {
    Boot();
    LiquidContainerType[] none = new LiquidContainerType[0];
    LiquidContainerType[] small = { LiquidContainerType.FoodSmallContainer };
    LiquidContainerType[] source = { LiquidContainerType.FoodSourceContainer };
    // Well and drain both get a capacity of 0.1. The cup gives to and takes from source types,
    // which both are, while the well gives only to small containers and the drain takes only from
    // them.
    LiquidContainer well = MakeContainer<LiquidUnlimitedGiveContainer>("Well", new Vector3(-4, 0, 0), Data(0.1f, LiquidContainerType.FoodSourceContainer, small, none));
    LiquidContainer cup = MakeContainer<LiquidContainer>("Cup", new Vector3(0, 0, 0), Data(1f, LiquidContainerType.FoodSmallContainer, source, source));
    LiquidContainer drain = MakeContainer<LiquidUnlimitedTakerContainer>("Drain", new Vector3(4, 0, 0), Data(0.1f, LiquidContainerType.FoodSourceContainer, none, small));
    EngineLoop.Step(2);
    well.Fill(100, new Color(0, 1, 0, 1));

    // The well still reads 100 after filling the cup. The drain, after emptying the cup, still
    // reads 0 but has taken on the green it received.
    Drag(new Vector3(-4, 0, 0), new Vector3(0, 0, 0), 2, 20);
    Assert.Equal(100, cup.GetLiquidFillRate());
    Assert.Equal(100, well.GetLiquidFillRate());

    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 2, 20);
    Assert.Equal(0, cup.GetLiquidFillRate());
    Assert.Equal(0, drain.GetLiquidFillRate());
    Assert.True(drain.GetColor().g > 0.5f, drain.GetColor().ToString());
    NoErrors();
  }

  /// <summary>
  /// A 0.5-unit small container that takes only from FoodSourceContainer types and gives to none.
  /// </summary>
  private static LiquidContainer MakeCup(Vector3 position)
  {
    LiquidContainerType[] source = { LiquidContainerType.FoodSourceContainer };
    return MakeContainer<LiquidContainer>("Cup", position, Data(0.5f, LiquidContainerType.FoodSmallContainer, new LiquidContainerType[0], source));
  }

  [Fact]
  public void ATapRunsWhenTouchedFillsACupHeldUnderItAndStopsOnTheNextTouch()
  {
    Boot();
    // The tap is switched on only after its stream, flow and sound are set. The stream child sits
    // 2.5 below the tap, where the cup is held, and its interaction body lets it meet the cup's
    // body.
    WaterStream tap = Inactive("Tap", new Vector3(4, 3, 0)).AddComponent<WaterStream>();
    Make<PhysicsSingleCircle>("Handle", Vector3.zero, tap.transform);
    GameObject stream = Make("Stream", new Vector3(0, -2.5f, 0), tap.transform);
    Set(stream.AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.DynamicInteraction);
    ParticleSystem flow = Make<ParticleSystem>("Flow", Vector3.zero, tap.transform);
    ParticleSystem.MainModule main = flow.main;
    main.startColor = new Color(0, 0, 1, 1);
    Set(tap, "m_LiquidStream", stream);
    Set(tap, "m_Flow", flow);
    Set(tap, "m_LoopSoundType", new SoundType(null));
    tap.gameObject.SetActive(true);
    LiquidContainer cup = MakeCup(new Vector3(0, 0, 0));
    EngineLoop.Step(2);
    Assert.False(stream.activeSelf);

    // The first tap opens it: the stream object turns on and the particles play.
    Tap(new Vector3(4, 3, 0));
    Assert.True(stream.activeSelf);
    Assert.True(flow.isPlaying);
    // A short hold under the running stream half fills the cup, 40 to 60, in the flow's start
    // colour, blue.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.5f, 20);
    Assert.InRange(cup.GetLiquidFillRate(), 40, 60);
    Assert.Equal(new Color(0, 0, 1, 1), cup.GetColor());

    // A second tap closes it. Six seconds later the stream and particles are off and GetState
    // returns null.
    Tap(new Vector3(4, 3, 0));
    EngineLoop.StepSeconds(6);
    Assert.False(stream.activeSelf);
    Assert.False(flow.isPlaying);
    Assert.Null(tap.GetState());
    NoErrors();
  }

  [Fact]
  public void PullingTheToiletCordFlushesOnceAndTheCordSpringsBack()
  {
    Boot();
    GameObject toilet = new GameObject("Toilet");
    // The cord is built inactive under the toilet, so its local position is measured from the
    // toilet.
    GameObject cordObject = Inactive("Cord", Vector3.zero, toilet.transform);
    ToiletCord cord = cordObject.AddComponent<ToiletCord>();
    Make<PhysicsSingleCircle>("Body", Vector3.zero, cord.transform);
    ParticleSystem flush = Make<ParticleSystem>("Flush", new Vector3(0, -3, 0), toilet.transform);
    // A non-looping one-second burst, so it stops by itself after a flush.
    flush.m_Looping = false;
    flush.m_Duration = 1f;
    Set(cord, "m_Flush", new List<ParticleSystem> { flush });
    cordObject.SetActive(true);
    EngineLoop.Step(2);

    // Pulled 0.5 below, it doesn't flush; pulled 2 below, it does, with the cord drawn only to
    // -1.12 local y. On release it springs back to zero.
    EngineLoop.TouchDown(0, Screen(Vector3.zero));
    EngineLoop.Step();
    EngineLoop.TouchMove(0, Screen(new Vector3(0, -0.5f, 0)));
    EngineLoop.Step();
    Assert.False(flush.isPlaying);
    EngineLoop.TouchMove(0, Screen(new Vector3(0, -2f, 0)));
    EngineLoop.Step();
    Assert.True(flush.isPlaying);
    Assert.Equal(-1.12f, cord.transform.localPosition.y, 3);
    EngineLoop.TouchUp(0);
    EngineLoop.StepSeconds(1);
    Assert.Equal(Vector3.zero, cord.transform.localPosition);

    // Seven seconds let the flush end. After that, a plain tap on the cord flushes again.
    EngineLoop.StepSeconds(7);
    Assert.False(flush.isPlaying);
    Tap(Vector3.zero);
    Assert.True(flush.isPlaying);
    NoErrors();
  }

  [Fact]
  public void ASpongeRubbedOverDirtWipesItAway()
  {
    Boot();
    // Dirt stays inactive until its body and sprite are set; the sprite's alpha shows how much
    // dirt is left.
    GameObject dirtObject = Inactive("Dirt", new Vector3(4, 0, 0));
    Dirt dirt = dirtObject.AddComponent<Dirt>();
    Set(Make<PhysicsSingleCircle>("Body", Vector3.zero, dirt.transform), "m_Type", PhysicsBodyType.DynamicInteraction);
    SpriteRenderer sprite = dirtObject.AddComponent<SpriteRenderer>();
    Set(dirt, "m_Sprite", sprite);
    dirtObject.SetActive(true);
    DynamicObject sponge = MakeDynamic("Sponge", new Vector3(0, 0, 0), PhysicsBodyType.DynamicInteraction);
    sponge.gameObject.AddComponent<DirtCleaner>();
    sponge.gameObject.AddComponent<Sponge>();
    EngineLoop.Step(2);

    // Held still on the dirt, the sponge doesn't wipe it; rubbed to and fro there, it does.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.5f, 20);
    Assert.True(sprite.color.a > 0.9f);
    EngineLoop.StepSeconds(2);
    // Rub ends with the finger 0.6 below its target, so a target of (4, 0.6) rubs over the dirt at
    // (4, 0). One rub leaves alpha between 0.001 and 0.1, matching the saved ValueF. It doesn't
    // grow back over two seconds, and a second rub destroys the dirt.
    Rub(sponge.transform.position, new Vector3(4, 0.6f, 0));
    Assert.InRange(sprite.color.a, 0.001f, 0.1f);
    Assert.InRange(((FloatMicroSaveData)dirt.GetState()).ValueF, 0.001f, 0.1f);
    EngineLoop.StepSeconds(2);
    Assert.InRange(sprite.color.a, 0.001f, 0.1f);

    Rub(sponge.transform.position, new Vector3(4, 0.6f, 0));
    Assert.True(dirt == null);
    NoErrors();
  }

  // A child that snaps into holders taking "Kid", with bubble spots on its body.
  private static DynamicObject MakeKid(Vector3 position, out Putos[] bubbles)
  {
    // Built inactive so callers can add components such as WetEffect before switching it on.
    // SnapBody is the Snapper-type body that lets the kid drop into holders.
    DynamicObject kid = MakeDynamic("Kid", position, PhysicsBodyType.DynamicInteraction, false);
    kid.gameObject.AddComponent<CharacterBase>();
    Set(Make<PhysicsSingleCircle>("SnapBody", Vector3.zero, kid.transform), "m_Type", PhysicsBodyType.Snapper);
    kid.gameObject.AddComponent<Snapper>().SetParameters(ScriptableObject.CreateInstance<DataSnapper>());
    // Three bubble spots at y 0, 0.2 and 0.4 on the kid, each with a sprite.
    bubbles = new Putos[3];
    for (int i = 0; i < bubbles.Length; i++)
    {
      bubbles[i] = Make<Putos>("Bubble" + i, new Vector3(0, 0.2f * i, 0), kid.transform);
      bubbles[i].gameObject.AddComponent<SpriteRenderer>();
    }
    kid.gameObject.AddComponent<BubblesEffect>();
    return kid;
  }

  private static int CountOn(Putos[] bubbles)
  {
    // Counts the spots whose IsOn is true, from 0 to 3.
    int count = 0;
    foreach (Putos p in bubbles)
      count += p.IsOn() ? 1 : 0;
    return count;
  }

  private static BathtubSH MakeTub(Vector3 position)
  {
    return MakeTub<BathtubSH>(position, true);
  }

  private static T MakeTub<T>(Vector3 position, bool active) where T : BathtubSH
  {
    // Passing active false leaves the holder off so callers can add children, such as splash
    // particles, first. Takes sets the new holder up with Kid, Water and a zero offset before it
    // may start.
    GameObject bath = Inactive("Bath", position);
    bath.AddComponent<StaticObject>();
    T tub = Takes(bath.AddComponent<T>(), "Kid", "Water", Vector3.zero);
    bath.SetActive(active);
    return tub;
  }

  [Fact]
  public void SoapRubbedOnAChildMakesBubblesThatTheBathWashesOff()
  {
    Boot();
    Putos[] bubbles;
    DynamicObject kid = MakeKid(new Vector3(0, 0, 0), out bubbles);
    kid.gameObject.SetActive(true);
    DynamicObject soap = MakeDynamic("Soap", new Vector3(4, 0, 0), PhysicsBodyType.DynamicInteraction, false);
    soap.gameObject.AddComponent<Soap>();
    soap.gameObject.SetActive(true);
    BathtubSH tub = MakeTub(new Vector3(-4, 0, 0));
    EngineLoop.Step(2);

    // Dragging the soap onto the kid turns all three spots on. Dragging the kid onto the tub then
    // snaps it there, and the bath turns every spot off.
    Drag(new Vector3(4, 0, 0), new Vector3(0, 0, 0), 1, 20);
    Assert.Equal(3, CountOn(bubbles));
    Assert.True(kid.GetComponent<BubblesEffect>().IsHalfBubbled());

    Drag(new Vector3(0, 0, 0), new Vector3(-4, 0, 0), 0.2f, 20);
    EngineLoop.StepSeconds(1);
    Assert.Equal(tub, kid.GetComponent<Snapper>().GetSnapperHolder());
    Assert.Equal(0, CountOn(bubbles));
    NoErrors();
  }

  [Fact]
  public void TheShowerWetsAChildInTheBathAndATowelRubbedOnItDriesItOnlyOutOfTheWater()
  {
    Boot();
    Putos[] bubbles;
    DynamicObject kid = MakeKid(new Vector3(0, 0, 0), out bubbles);
    // Added before the kid is switched on, so it starts with the kid.
    WetEffect wet = kid.gameObject.AddComponent<WetEffect>();
    kid.gameObject.SetActive(true);
    BathtubSH tub = MakeTub(new Vector3(-4, 0, 0));
    GameObject showerObject = Inactive("Shower", new Vector3(-4, 3, 0));
    DusoRankena shower = showerObject.AddComponent<DusoRankena>();
    showerObject.AddComponent<Animator>();
    Make<PhysicsSingleCircle>("Handle", Vector3.zero, showerObject.transform);
    Set(shower, "m_Water", Make<ParticleSystem>("Water", Vector3.zero, showerObject.transform));
    Set(shower, "m_WaterCollBody", Make<PhysicsSingleCircle>("WaterBody", new Vector3(0, -2, 0), showerObject.transform));
    // The shower is tied to the tub only; its open, close and loop sounds are all given
    // SoundType(null).
    Set(shower, "m_SnapperHolders", new[] { tub });
    foreach (string sound in new[] { "m_OpenSoundType", "m_CloseSoundType", "m_LoopSoundType" })
      Set(shower, sound, new SoundType(null));
    showerObject.SetActive(true);
    // The towel's root body is Click type, while its Opened child carries the interaction body
    // that meets the kid.
    DynamicObject towelObject = MakeDynamic("Towel", new Vector3(4, 0, 0), PhysicsBodyType.Click, false);
    Towel towel = towelObject.gameObject.AddComponent<Towel>();
    Transform opened = Make<Transform>("Opened", Vector3.zero, towelObject.transform);
    Set(Make<PhysicsSingleCircle>("Cloth", Vector3.zero, opened), "m_Type", PhysicsBodyType.DynamicInteraction);
    Set(towel, "m_OpenedTransform", opened);
    Set(towel, "m_ClosedTransform", Make<Transform>("Closed", Vector3.zero, towelObject.transform));
    towelObject.gameObject.SetActive(true);
    EngineLoop.Step(2);

    // Kid snapped into the tub, then the shower tapped on: wet and continuing. A towel rub while
    // the water runs leaves it wet.
    Drag(new Vector3(0, 0, 0), new Vector3(-4, 0, 0), 0.2f, 20);
    EngineLoop.StepSeconds(1);
    Tap(new Vector3(-4, 3, 0));
    Assert.True(wet.IsOn());
    Assert.True(wet.IsContinuesOn());

    Rub(towelObject.transform.position, kid.transform.position);
    Assert.True(wet.IsOn());

    // the shower turned off first, the child taken out stays wet until dried
    Tap(new Vector3(-4, 3, 0));
    Drag(kid.transform.position, new Vector3(0, 0, 0), 0.2f, 20);
    EngineLoop.StepSeconds(2);
    Assert.True(wet.IsOn());
    Assert.False(wet.IsContinuesOn());
    Rub(towelObject.transform.position, kid.transform.position);
    Assert.False(wet.IsOn());
    NoErrors();
  }

  // Takes the object under the finger over the target and rubs it to and fro there.
  private static void Rub(Vector3 from, Vector3 target)
  {
    // Brings the held object to 0.6 below the target over ten moves, then swings it 0.3 each side
    // of there for 80 frames, 0.6 a swing, before lifting the finger.
    Vector3 at = target - new Vector3(0, 0.6f, 0);
    EngineLoop.TouchDown(0, Screen(from));
    EngineLoop.Step();
    for (int i = 1; i <= 10; i++)
    {
      EngineLoop.TouchMove(0, Screen(Vector3.Lerp(from, at, i / 10f)));
      EngineLoop.Step();
    }
    for (int i = 0; i < 80; i++)
    {
      EngineLoop.TouchMove(0, Screen(at + new Vector3(i % 2 == 0 ? 0.3f : -0.3f, 0, 0)));
      EngineLoop.Step();
    }
    EngineLoop.TouchUp(0);
    EngineLoop.Step();
  }

  [Fact]
  public void AChildDrinksACupPouredIntoItsMouthAndTheCupShowsItEmptying()
  {
    Boot();
    LiquidContainerType[] none = new LiquidContainerType[0];
    Putos[] bubbles;
    DynamicObject kid = MakeKid(new Vector3(4, 0, 0), out bubbles);
    // Mouth at local (0, 1) under the kid at (4, 0), so at (4, 1); it takes only from small
    // containers.
    GameObject mouthObject = Inactive("Mouth", new Vector3(0, 1, 0), kid.transform);
    LiquidContainer mouth = mouthObject.AddComponent<LiquidUnlimitedTakerContainer>();
    mouth.SetParameters(Data(0.1f, LiquidContainerType.Mouth, none, new[] { LiquidContainerType.FoodSmallContainer }));
    PhysicsBody lips = Make<PhysicsSingleCircle>("Body", Vector3.zero, mouthObject.transform);
    Set(lips, "m_Type", PhysicsBodyType.DynamicInteraction);
    Set(mouth, "m_PhysicsBody", lips);
    mouthObject.SetActive(true);
    kid.gameObject.SetActive(true);

    DynamicObject cupObject = MakeDynamic("Cup", new Vector3(0, 0, 0), PhysicsBodyType.DynamicInteraction, false);
    LiquidContainerVisual cup = cupObject.gameObject.AddComponent<LiquidContainerVisual>();
    // The cup gives only to Mouth types, so only the mouth can empty it.
    cup.SetParameters(Data(0.5f, LiquidContainerType.FoodSmallContainer, new[] { LiquidContainerType.Mouth }, none));
    Set(cup, "m_PhysicsBody", cupObject.transform.Find("Body").GetComponent<PhysicsBody>());
    Set(cup, "m_CenterTransform", cupObject.transform);
    Set(cup, "m_RotatorTransform", cupObject.transform);
    // The one-second Level clip is driven by the factor animation, whose GetF follows the fill: 1
    // when full, 0 when empty.
    Animation level = cupObject.gameObject.AddComponent<Animation>();
    level.m_Animation = new AnimationClip { name = "Level", m_Length = 1f };
    OptiMomentFactorAnimation factor = cupObject.gameObject.AddComponent<OptiMomentFactorAnimation>();
    Set(factor, "m_Animation", level);
    Set(cup, "m_Animation", factor);
    cupObject.gameObject.SetActive(true);
    EngineLoop.Step(2);
    cup.Fill(100, new Color(1, 1, 1, 1));
    Assert.Equal(1f, factor.GetF());

    // A first hold at the mouth leaves 20 to 70, with GetF equal to fill / 100 to two decimals. A
    // second hold empties the cup, while the mouth, an unlimited taker, still reads 0.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 1, 0), 0.75f, 20);
    Assert.InRange(cup.GetLiquidFillRate(), 20, 70);
    Assert.Equal(cup.GetLiquidFillRate() / 100f, factor.GetF(), 2);
    EngineLoop.StepSeconds(1);
    Drag(cupObject.transform.position, new Vector3(4, 1, 0), 1, 20);
    Assert.Equal(0, cup.GetLiquidFillRate());
    Assert.Equal(0f, factor.GetF());
    Assert.Equal(0, mouth.GetLiquidFillRate());
    NoErrors();
  }

  [Fact]
  public void ASinkGivesWaterOnlyWhileItsTapIsOpen()
  {
    Boot();
    LiquidContainerType[] none = new LiquidContainerType[0];
    LiquidContainerType[] small = { LiquidContainerType.FoodSmallContainer };
    // Sink and stream are both switched on only after their parts are set. The stream child is an
    // unlimited giver 3 below the sink, where the cup is held.
    GameObject sinkObject = Inactive("Sink", new Vector3(4, 3, 0));
    sinkObject.AddComponent<StaticObject>();
    Sink sink = sinkObject.AddComponent<Sink>();
    Make<PhysicsSingleCircle>("Tap", Vector3.zero, sinkObject.transform);
    GameObject stream = Inactive("Stream", new Vector3(0, -3, 0), sinkObject.transform);
    LiquidContainer water = stream.AddComponent<LiquidUnlimitedGiveContainer>();
    PhysicsBody streamBody = Make<PhysicsSingleCircle>("Body", Vector3.zero, stream.transform);
    Set(streamBody, "m_Type", PhysicsBodyType.DynamicInteraction);
    Set(water, "m_PhysicsBody", streamBody);
    stream.SetActive(true);
    Set(sink, "m_LiquidStream", stream);
    Set(sink, "m_Flow", Make<ParticleSystem>("Flow", Vector3.zero, sinkObject.transform));
    Set(sink, "m_LoopSoundType", new SoundType(null));
    // The on data gives to small containers and the off data to none.
    Set(sink, "m_TurnedOnData", Data(1f, LiquidContainerType.FoodSourceContainer, small, none));
    Set(sink, "m_TurnedOffData", Data(1f, LiquidContainerType.FoodSourceContainer, none, none));
    sinkObject.SetActive(true);
    LiquidContainer cup = MakeCup(new Vector3(0, 0, 0));
    EngineLoop.Step(2);

    // With the tap closed the cup stays empty. Opened, it fills to between 10 and 90; closed
    // again, the level stays where it was.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 1, 20);
    Assert.Equal(0, cup.GetLiquidFillRate());

    Tap(new Vector3(4, 3, 0));
    EngineLoop.StepSeconds(1);
    Drag(cup.transform.position, new Vector3(4, 0, 0), 0.7f, 20);
    int filled = cup.GetLiquidFillRate();
    Assert.InRange(filled, 10, 90);

    Tap(new Vector3(4, 3, 0));
    EngineLoop.StepSeconds(1);
    Drag(cup.transform.position, new Vector3(4, 0, 0), 1, 20);
    Assert.Equal(filled, cup.GetLiquidFillRate());
    NoErrors();
  }

  [Fact]
  public void AWaterfallWetsAChildStandingInItAndSplashesUntilTheChildLeaves()
  {
    Boot();
    Putos[] bubbles;
    DynamicObject kid = MakeKid(new Vector3(0, 0, 0), out bubbles);
    WetEffect wet = kid.gameObject.AddComponent<WetEffect>();
    kid.gameObject.SetActive(true);
    // Made inactive so the splash particles can be added and set before WaterFallSH starts.
    WaterFallSH fall = MakeTub<WaterFallSH>(new Vector3(4, 0, 0), false);
    ParticleSystem splash = Make<ParticleSystem>("Splash", Vector3.zero, fall.transform);
    // Emission starts off; the test expects it on only while a child stands in the fall.
    splash.m_EmissionEnabled = false;
    Set(fall, "m_SplashParticles", new List<ParticleSystem> { splash });
    Set(fall, "m_SplashTransform", splash.transform);
    fall.gameObject.SetActive(true);
    EngineLoop.Step(2);

    // Drag the kid into the fall: wet and continuing, with the splash on. Drag it out: still wet,
    // no longer continuing, and the splash off.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.2f, 20);
    EngineLoop.StepSeconds(1);
    Assert.True(wet.IsOn() && wet.IsContinuesOn());
    Assert.True(splash.emission.enabled);

    Drag(kid.transform.position, new Vector3(0, 0, 0), 0.2f, 20);
    Assert.True(wet.IsOn());
    Assert.False(wet.IsContinuesOn());
    Assert.False(splash.emission.enabled);
    NoErrors();
  }

  [Fact]
  public void APipeRunsBetweenTheKeyFramesOfItsPumpAnimation()
  {
    Boot();
    GameObject pipeObject = Inactive("Pipe", new Vector3(4, 3, 0));
    WaterPipe pipe = pipeObject.AddComponent<WaterPipe>();
    Make<PhysicsSingleCircle>("Pump", Vector3.zero, pipeObject.transform);
    GameObject stream = Make("Stream", new Vector3(0, -2.5f, 0), pipeObject.transform);
    Set(stream.AddComponent<PhysicsSingleCircle>(), "m_Type", PhysicsBodyType.DynamicInteraction);
    Animation pump = pipeObject.AddComponent<Animation>();
    // WaterPipeIdle and the three-second WaterPipeFlow clip.
    pump.m_Animations = new[] { new AnimationClip { name = "WaterPipeIdle" }, new AnimationClip { name = "WaterPipeFlow", m_Length = 3f } };
    pipeObject.AddComponent<AnimationKeyFramePass>();
    SnapperHolder holder = Make<SnapperHolder>("Holder", new Vector3(0, -3, 0), pipeObject.transform);
    holder.SetSnapTransforms(new List<Transform> { Make<Transform>("Place", Vector3.zero, holder.transform) });
    Set(pipe, "m_PourAnimation", pump);
    Set(pipe, "m_Snapper", holder);
    Set(pipe, "m_LiquidStream", stream);
    Set(pipe, "m_Flow", Make<ParticleSystem>("Flow", Vector3.zero, pipeObject.transform));
    Set(pipe, "m_LoopSoundType", new SoundType(null));
    pipeObject.SetActive(true);
    LiquidContainer cup = MakeCup(new Vector3(0, 0, 0));
    EngineLoop.Step(2);
    Assert.False(stream.activeSelf);

    // The tap only starts WaterPipeFlow, and the stream waits for the Enable keyframe. SendMessage
    // delivers Enable and later Disable directly to the pipe.
    Tap(new Vector3(4, 3, 0));
    Assert.True(pump.IsPlaying("WaterPipeFlow"));
    Assert.False(stream.activeSelf);
    pipeObject.SendMessage("KeyFrame", "Enable");
    Assert.True(stream.activeSelf);
    // Held under the running pipe, the cup fills to between 30 and 60.
    Drag(new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.3f, 20);
    int filled = cup.GetLiquidFillRate();
    Assert.InRange(filled, 30, 60);

    pipeObject.SendMessage("KeyFrame", "Disable");
    Assert.False(stream.activeSelf);
    NoErrors();
  }

  [Fact]
  public void LevelsStayWithinTheContainerColoursMixByShareAndBothSurviveTheSavedState()
  {
    Boot();
    LiquidContainer cup = MakeCup(Vector3.zero);
    EngineLoop.Step(2);
    Color red = new Color(1, 0, 0, 1);
    Color blue = new Color(0, 0, 1, 1);

    // This cup takes 500 level units at most. All 300 units of red go in, but only 200 of the 400
    // blue fit, filling it to 100. The mix goes by share: 300/500 gives 0.6 red and 200/500 gives
    // 0.4 blue. Removing 800 removes only the 500 held, returned as -500.
    Assert.Equal(300, cup.ChangeLiquidLevel(300, null, red));
    Assert.Equal(red, cup.GetColor());
    Assert.Equal(200, cup.ChangeLiquidLevel(400, null, blue));
    Assert.Equal(100, cup.GetLiquidFillRate());
    Assert.Equal(0.6f, cup.GetColor().r, 3);
    Assert.Equal(0.4f, cup.GetColor().b, 3);
    Assert.Equal(-500, cup.ChangeLiquidLevel(-800, null));
    Assert.Equal(0, cup.GetLiquidFillRate());

    // The state read from one cup and applied to another restores level 40 and the colour to
    // within 0.01.
    cup.Fill(40, new Color(0.2f, 0.4f, 0.6f, 1));
    LiquidContainer other = MakeCup(new Vector3(3, 0, 0));
    EngineLoop.Step(2);
    other.ApplyState(cup.GetState());
    Assert.Equal(40, other.GetLiquidFillRate());
    Color restored = other.GetColor();
    Assert.True(Mathf.Abs(restored.r - 0.2f) < 0.01f && Mathf.Abs(restored.g - 0.4f) < 0.01f && Mathf.Abs(restored.b - 0.6f) < 0.01f && restored.a > 0.99f, restored.ToString());
    NoErrors();
  }

  [Fact]
  public void TheBubbleMachineBlowsABubbleThatFloatsAboutAndFliesOffAfterTenSeconds()
  {
    Boot();
    // the bubble prefab, kept out of reach
    GameObject bubble = Inactive("Bubble", new Vector3(50, 50, 0));
    bubble.AddComponent<DynamicObject>().SetParameters(ScriptableObject.CreateInstance<DataDynamicObject>());
    bubble.AddComponent<CloudBehaviourModel>();
    Cloud cloud = bubble.AddComponent<Cloud>();
    Set(cloud, "m_Animation", bubble.AddComponent<Animation>());
    Set(cloud, "m_Collider", Make<PhysicsSingleCircle>("Body", Vector3.zero, bubble.transform));
    Set(cloud, "m_CloudSound", new SoundType(null));
    bubble.SetActive(true);
    // All three floor slots point at one Floor transform, so the released bubble is parented there
    // whatever floor is current.
    Transform floor = Make<Transform>("Floor", Vector3.zero, DestinationManager.Instance.m_GameWorldRoot);
    DestinationManager.Instance.m_FloorDynamicObjects = new[] { floor, floor, floor };

    GameObject machineObject = Inactive("BubbleMachine", new Vector3(4, 0, 0));
    BubbleMashine machine = machineObject.AddComponent<BubbleMashine>();
    Make<PhysicsSingleCircle>("Button", Vector3.zero, machineObject.transform);
    Animation blow = machineObject.AddComponent<Animation>();
    blow.m_Animations = new[] { new AnimationClip { name = "BubbleMachineProcess", m_Length = 2f }, new AnimationClip { name = "BubbleMachineIdle" } };
    machineObject.AddComponent<AnimationKeyFramePass>();
    Transform nozzle = Make<Transform>("Nozzle", new Vector3(0, 1, 0), machineObject.transform);
    Set(machine, "m_Animation", blow);
    Set(machine, "m_CloudParent", nozzle);
    // The bubble is the only object the machine can make.
    machine.SetPossibleObjects(new List<GameObject> { bubble });
    machineObject.SetActive(true);
    EngineLoop.Step(2);

    // The tap starts BubbleMachineProcess. The Create keyframe puts one bubble under the nozzle.
    // Release moves it to the floor, sets the machine back to idle and gives the bubble the
    // zig-zag model.
    Tap(new Vector3(4, 0, 0));
    Assert.True(blow.IsPlaying("BubbleMachineProcess"));
    machineObject.SendMessage("KeyFrame", "Create");
    Assert.Equal(1, nozzle.childCount);
    Transform blown = nozzle.GetChild(0);
    machineObject.SendMessage("KeyFrame", "Release");
    Assert.Equal(floor, blown.parent);
    Assert.True(blow.IsPlaying("BubbleMachineIdle"));
    Assert.IsType<StandardZigZagPlacementModel>(blown.GetComponent<BehaviourModelBase>().GetCurModel());

    // The bubble drifts within three seconds. About eleven seconds after release it rises more
    // than 0.2 in two seconds, and it is gone within thirty more.
    Vector3 start = blown.position;
    EngineLoop.StepSeconds(3);
    Assert.NotEqual(start, blown.position);
    NoErrors();
    EngineLoop.StepSeconds(8);
    float y = blown.position.y;
    EngineLoop.StepSeconds(2);
    Assert.True(blown.position.y > y + 0.2f);
    EngineLoop.StepSeconds(30);
    Assert.True(blown == null);
    NoErrors();
  }
}
