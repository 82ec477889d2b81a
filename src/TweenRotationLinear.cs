using UnityEngine;

/// <summary>
/// Tweens the local Euler angles from m_From to m_To, each angle in a straight line (turns of more than
/// half a circle are kept).
/// </summary>
public class TweenRotationLinear : UITweener
{
    public Vector3 m_From;
    public Vector3 m_To;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localEulerAngles = Vector3.Lerp(m_From, m_To, factor);
    }

    public static TweenRotationLinear Begin(GameObject go, float duration, Vector3 to)
    {
        TweenRotationLinear comp = UITweener.Begin<TweenRotationLinear>(go, duration);
        comp.m_From = go.transform.localEulerAngles;
        comp.m_To = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
