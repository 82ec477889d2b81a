/*
 * Checks every Animation returned by GetAllComponents for an optimisation component. Where a
 * moment-factor or two-state controller is attached, it also requires always-animate culling and
 * automatic play, logging a warning for each miss and a count at the end.
 */
using UnityEngine;

public class AnimationTest : ObjectTestBase
{
  public override void Do(bool fix)
  {
    System.Collections.Generic.List<Animation> a = GetAllComponents<Animation>();
    foreach (Animation aa in a)
    {
      if (aa.GetComponent<OptiAnimationBase>() == null)
      {
        Debug.LogWarning("Animation dont have opti name = " + aa.transform.GetGameObjectPath());
      }

      // The two controller checks below are independent, so an Animation carrying both components
      // gets each warning twice.
      if (aa.GetComponent<OptiMomentFactorAnimation>() != null)
      {
        if (aa.cullingType != AnimationCullingType.AlwaysAnimate)
        {
          Debug.LogWarning("Animation type is not 'animate allways' name = " + aa.transform.GetGameObjectPath());
        }
        if (aa.playAutomatically == false)
        {
          Debug.LogWarning("Animation type is not playing automaticaly name = " + aa.transform.GetGameObjectPath());
        }
      }

      if (aa.GetComponent<OptiTwoStateAnimationController>() != null)
      {
        if (aa.cullingType != AnimationCullingType.AlwaysAnimate)
        {
          Debug.LogWarning("Animation type is not 'animate allways' name = " + aa.transform.GetGameObjectPath());
        }
        if (aa.playAutomatically == false)
        {
          Debug.LogWarning("Animation type is not playing automaticaly name = " + aa.transform.GetGameObjectPath());
        }
      }
    }
    // The count is the list size and includes animations that raised no warning.
    Debug.Log("         ... Animations test. " + a.Count + " animations tested");
  }
}
