/*
 * Moves a UI element's anchored position from one point to another as the tween factor runs
 * from 0 to 1.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Anchor Position")]
public class TweenAnchorPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	RectTransform mRect;

	public RectTransform cachedRectTransform { get { if (mRect == null) mRect = GetComponent<RectTransform>(); return mRect; } }

	public Vector3 value
	{
		get { return cachedRectTransform.anchoredPosition; }
		set { cachedRectTransform.anchoredPosition = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}
