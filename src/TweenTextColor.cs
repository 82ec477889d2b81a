/*
 * Fades a UI graphic's color (a Text or an Image) from one color to another as the tween factor
 * runs from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("NGUI/Tween/Tween Text Color")]
public class TweenTextColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Graphic mGraphic;

	public Color color
	{
		get { if (cachedGraphic != null) return cachedGraphic.color; return Color.black; }
		set { if (cachedGraphic != null) cachedGraphic.color = value; }
	}

	Graphic cachedGraphic { get { if (mGraphic == null) mGraphic = GetComponent<Graphic>(); return mGraphic; } }

	protected override void OnUpdate (float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	static public TweenTextColor Begin (GameObject go, float duration, Color from, Color to, UITweener.OnFinished finished)
	{
		TweenTextColor comp = UITweener.Begin<TweenTextColor>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.onFinished = finished;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
			if (finished != null)
			{
				finished();
			}
		}
		return comp;
	}
}
