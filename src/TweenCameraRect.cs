/*
 * Tweens a camera's viewport rect by blending two rectangles field by field. The base tweener
 * supplies the progress factor to OnUpdate, and Begin sets up an instance.
 */
using UnityEngine;

/// <summary>
/// Camera viewport rect tween.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Camera Rect")]
public class TweenCameraRect : UITweener
{
    public Rect from;
    public Rect to;

    Camera mTrans;

    public Camera cachedCamera { get { if (mTrans == null) mTrans = GetComponent<Camera>(); return mTrans; } set { mTrans = value; } }
    public Rect ViewportRect { get { return cachedCamera.rect; } set { cachedCamera.rect = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Linear blend: at factor 0.25 with from.x = 0 and to.x = 0.4, x becomes 0 * 0.75 + 0.4 *
        // 0.25 = 0.1.
        ViewportRect = Add(Multiply(from, 1f - factor), Multiply(to, factor));
    }

    Rect Multiply(Rect r, float f)
    {
        return new Rect(r.x * f, r.y * f, r.width * f, r.height * f);
    }

    Rect Add(Rect r1, Rect r2)
    {
        return new Rect(r1.x + r2.x, r1.y + r2.y, r1.width + r2.width, r1.height + r2.height);
    }

    /// <summary>
    /// The target rect comes before the start rect in the parameters.
    /// </summary>
    static public TweenCameraRect Begin(GameObject go, float duration, Rect to, Rect from)
    {
        TweenCameraRect comp = UITweener.Begin<TweenCameraRect>(go, duration);
        comp.from = from;
        comp.to = to;

        // A non-positive duration applies the end rect immediately and disables the tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
