using UnityEngine;

/// <summary>
/// Tweens the local scale from m_From to m_To; m_UpdateDelegate, if set, is called after each step.
/// </summary>
public class TweenLocalScale : UITweener
{
    public Vector3 m_From = Vector3.one;
    public Vector3 m_To = Vector3.one;
    public NoArgumentDelegate m_UpdateDelegate;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Vector3.Lerp(m_From, m_To, factor);
        if (m_UpdateDelegate != null)
            m_UpdateDelegate();
    }

    /// <summary>
    /// From the current local scale to the given one.
    /// </summary>
    public static TweenLocalScale Begin(GameObject go, float duration, Vector3 to)
    {
        return Begin(go, duration, go.transform.localScale, to, 0f, UITweener.Method.Linear);
    }

    public static TweenLocalScale Begin(GameObject go, float duration, Vector3 from, Vector3 to, float delay, UITweener.Method method)
    {
        TweenLocalScale comp = UITweener.Begin<TweenLocalScale>(go, duration);
        comp.m_From = from;
        comp.m_To = to;
        comp.delay = delay;
        comp.method = method;
        comp.m_UpdateDelegate = null;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
