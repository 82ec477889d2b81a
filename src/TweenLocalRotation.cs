using UnityEngine;

/// <summary>
/// Tweens the local rotation from m_From to m_To (Euler angles), along the shorter way.
/// </summary>
public class TweenLocalRotation : UITweener
{
    public Vector3 m_From;
    public Vector3 m_To;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Slerp(Quaternion.Euler(m_From), Quaternion.Euler(m_To), factor);
    }

    /// <summary>
    /// From the current local rotation to the given Euler angles.
    /// </summary>
    public static TweenLocalRotation Begin(GameObject go, float duration, Vector3 to)
    {
        return Begin(go, duration, go.transform.localEulerAngles, to, null);
    }

    public static TweenLocalRotation Begin(GameObject go, float duration, Vector3 from, Vector3 to, UITweener.OnFinished onFinished)
    {
        TweenLocalRotation comp = UITweener.Begin<TweenLocalRotation>(go, duration);
        comp.m_From = from;
        comp.m_To = to;
        comp.onFinished = onFinished;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
            if (onFinished != null)
                onFinished();
        }
        return comp;
    }
}
