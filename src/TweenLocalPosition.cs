/*
 * Moves the object's local position in a straight line from m_From to m_To as the factor runs from
 * 0 to 1. The Begin overloads fill in the points, the ease method and the finish callback.
 */
using UnityEngine;

/// <summary>
/// Tweens the local position from m_From to m_To.
/// </summary>
public class TweenLocalPosition : UITweener
{
    public Vector3 m_From;
    public Vector3 m_To;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Vector3.Lerp clamps the factor to 0..1, so any overshoot is cut off at the end points.
        transform.localPosition = Vector3.Lerp(m_From, m_To, factor);
    }

    public static TweenLocalPosition Begin(GameObject go, float duration, Vector3 from, Vector3 to, UITweener.OnFinished onFinished = null, UITweener.Method method = UITweener.Method.Linear)
    {
        TweenLocalPosition comp = UITweener.Begin<TweenLocalPosition>(go, duration);
        comp.m_From = from;
        comp.m_To = to;
        comp.method = method;
        comp.onFinished = onFinished;
        // A zero or negative duration puts the object at m_To at once and switches the component
        // off.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// From the current local position to the given one.
    /// </summary>
    public static TweenLocalPosition Begin(GameObject go, float duration, Vector3 to, UITweener.OnFinished onFinished = null, UITweener.Method method = UITweener.Method.Linear)
    {
        // The start is the local position at the time of this call, not at the first update.
        return Begin(go, duration, go.transform.localPosition, to, onFinished, method);
    }
}
