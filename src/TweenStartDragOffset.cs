/*
 * Tweens the start-drag offset (exposed as "color") of every MovingObject component on the
 * GameObject. The getter reads only the first component, while the setter writes all of them.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween sprite Color")]
public class TweenStartDragOffset : UITweener
{

    public Vector3 color
    {
        get
        {
            if (mImage != null && mImage.Length > 0)
                return mImage[0].m_StartDragOffset;
            return Vector3.zero;
        }
        set
        {
            if (mImage != null)
            {
                for (int i = 0; i < mImage.Length; ++i)
                {
                    mImage[i].m_StartDragOffset = value;
                }
            }
        }
    }

    void Awake()
    {
        // The components are cached once, so MovingObjects added later are not tweened.
        mImage = GetComponents<MovingObject>();
    }

    public Vector3 from;
    public Vector3 to;
    private MovingObject[] mImage;

    protected override void OnUpdate(float factor, bool isFinished) { color = Vector3.Lerp(from, to, factor); }

    /// <summary>
    /// Starts from the current offset of the first component; with a zero or negative duration it
    /// jumps straight to the target and disables itself.
    /// </summary>
    static public TweenStartDragOffset Begin(GameObject go, float duration, Vector3 color)
    {
        TweenStartDragOffset comp = UITweener.Begin<TweenStartDragOffset>(go, duration);
        comp.from = comp.color;
        comp.to = color;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// Unlike the other overload, this one uses explicit endpoints and forces EaseOut.
    /// </summary>
    static public TweenStartDragOffset Begin(GameObject go, float duration, Vector3 from, Vector3 to)
    {
        TweenStartDragOffset comp = UITweener.Begin<TweenStartDragOffset>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.method = UITweener.Method.EaseOut;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
