/*
 * Counts a displayed number from one value to another, writing it with the suffix into a UI Text,
 * a TextMesh, or both on the same object.
 */
using UnityEngine;

using UnityEngine.UI;


/// <summary>
/// Tween the number shown by a text.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Text number")]
public class TweenTextNumber : UITweener
{
	public float from;
	public float to;
    public string m_Postfix;


	Text mText;
	TextMesh mTextMesh;
	private float currentNumber; 
	public float Number
	{
		get { return currentNumber; }
		set 
		{ 
			currentNumber = value;
            // The "0" format rounds to a whole number, so 12.6 shows as "13".
            if (mText != null) mText.text = currentNumber.ToString("0") + m_Postfix;
			if (mTextMesh != null) mTextMesh.text = currentNumber.ToString("0") + m_Postfix; 
		}
	}


    void Awake() { mText = GetComponent<Text>();
        mTextMesh = GetComponent<TextMesh>(); }

	/// <summary>
	/// Tween's update function -- interpolate the number.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { 
		Number = Mathf.Lerp(from, to, factor); }
	/// <summary>
	/// The end value comes before the start value in the parameters.
	/// </summary>
	static public TweenTextNumber Begin (GameObject go, float duration, float to, float from)
	{
		TweenTextNumber comp = UITweener.Begin<TweenTextNumber>(go, duration);
		comp.from = from;
		comp.to = to;

		// A zero or negative duration shows the end value at once and stops the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

}
