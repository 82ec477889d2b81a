/*
 * Fades a SpriteRenderer's color from one color to another as the tween factor runs from 0 to 1;
 * Begin starts from the sprite's current color.
 */
using UnityEngine;


/// <summary>
/// Tween the sprite's color.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween sprite Color")]
public class TweenSpriteColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;


	SpriteRenderer mImage;
	public Color color
	{
		// Without a SpriteRenderer this reads black, so Begin would fade from black.
		get { if (mImage != null) return mImage.color; return Color.black; }
		set { if (mImage != null) mImage.color = value; }
	}


	void Awake() { mImage = GetComponent<SpriteRenderer>(); }

	/// <summary>
	/// Tween's update function -- interpolate the sprite's color.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }
	static public TweenSpriteColor Begin (GameObject go, float duration, Color color)
	{
		TweenSpriteColor comp = UITweener.Begin<TweenSpriteColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;

		// A zero or negative duration sets the end color at once and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

}
