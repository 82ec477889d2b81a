// Stand-in for Unity's rendering enums (UnityEngine.Rendering and UnityEngine): settings kept on renderers, nothing is drawn.
namespace UnityEngine.Rendering
{
  public enum ShadowCastingMode
  {
    Off = 0,
    On = 1,
    TwoSided = 2,
    ShadowsOnly = 3
  }

  public enum LightProbeUsage
  {
    Off = 0,
    BlendProbes = 1,
    UseProxyVolume = 2,
    CustomProvided = 4
  }

  public enum ReflectionProbeUsage
  {
    Off = 0,
    BlendProbes = 1,
    BlendProbesAndSkybox = 2,
    Simple = 3
  }
}

namespace UnityEngine
{
  public enum MotionVectorGenerationMode
  {
    Camera = 0,
    Object = 1,
    ForceNoMotion = 2
  }

  public enum SpriteMaskInteraction
  {
    None = 0,
    VisibleInsideMask = 1,
    VisibleOutsideMask = 2
  }
}
