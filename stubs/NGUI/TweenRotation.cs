// Stand-in for NGUI's TweenRotation (global namespace): tweens the local rotation from `from` to `to` (Euler angles), along the shorter way.
using UnityEngine;

public class TweenRotation : UITweener
{
  public Vector3 from;
  public Vector3 to;

  protected override void OnUpdate(float factor, bool isFinished)
  {
    transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
  }

  // From the current local rotation to the Euler angles `rotation`.
  public static TweenRotation Begin(GameObject go, float duration, Vector3 rotation)
  {
    TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
    comp.from = go.transform.localEulerAngles;
    comp.to = rotation;
    if (duration <= 0f)
    {
      comp.Sample(1f, true);
      comp.enabled = false;
    }
    return comp;
  }
}
