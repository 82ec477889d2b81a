// Stand-in for NGUI's TweenPosition (global namespace): tweens the world position from m_From to m_To.
using UnityEngine;

public class TweenPosition : UITweener
{
  public Vector3 m_From;
  public Vector3 m_To;

  protected override void OnUpdate(float factor, bool isFinished)
  {
    // Sets the world position, whereas NGUI's TweenPosition sets the local position unless
    // worldSpace is set.
    transform.position = Vector3.Lerp(m_From, m_To, factor);
  }

  public static TweenPosition Begin(GameObject go, float duration, Vector3 from, Vector3 to, UITweener.OnFinished onFinished = null, UITweener.Method method = UITweener.Method.Linear)
  {
    TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
    comp.m_From = from;
    comp.m_To = to;
    comp.method = method;
    comp.onFinished = onFinished;
    if (duration <= 0f)
    {
      comp.Sample(1f, true);
      comp.enabled = false;
    }
    return comp;
  }
}
