/*
 * Moves a transform's local Y from one value to another as the tween factor runs from 0 to 1,
 * leaving X and Z (and so the drawing order) as they are.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Position Y No Order")]
public class TweenPositionY_NoOrder : UITweener
{
	public float from;
	public float to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		Vector3 p = transform.localPosition;
		p.y = from * (1f - factor) + to * factor;
		transform.localPosition = p;
	}
}
