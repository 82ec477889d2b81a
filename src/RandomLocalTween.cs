/*
 * Keeps the object moving between random entries of m_Positions using the sibling
 * TweenLocalPosition. Each new tween starts from the current local position.
 */
using UnityEngine;
using System.Collections.Generic;


public class RandomLocalTween : MonoBehaviour 
{
	int m_LastIndex = 0;
	public List<Vector3> m_Positions;
	TweenLocalPosition m_Tween;

	private void Start()
	{
		m_Tween = GetComponent<TweenLocalPosition>();
		StartMoving();
	}

	void StartMoving()
	{
		m_Tween.m_From = transform.localPosition;
		m_Tween.m_To = GetPosition();
		m_Tween.duration = GetDuration(m_Tween.m_To);
		// Pointing onFinished back at this method chains tweens until StopAnimation clears it.
		m_Tween.onFinished = StartMoving;
		m_Tween.Reset();

		m_Tween.enabled = true;
	}

	Vector3 GetPosition()
	{
		int index = 0;

		index = Random.Range(0, m_Positions.Count);

		while (index == m_LastIndex && m_Positions.Count > 1)
		{
			index = Random.Range(0, m_Positions.Count);
		}

		m_LastIndex = index;

		return m_Positions[index];
	}

	float GetDuration(Vector3 pos)
	{
		// Duration depends only on the y distance, at 100 units per second.
		return Mathf.Abs(pos.y - transform.localPosition.y) / 100f;
	}

	public void StopAnimation()
	{
		m_Tween.onFinished = null;
	}
}
