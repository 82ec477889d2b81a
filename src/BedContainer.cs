/*
 * Moves up to three transforms according to how many of the bed's snapper holders hold something,
 * tweening each one over 0.4 seconds from where it is now. Init must run first, because every
 * target is built from the local positions it records.
 */
using UnityEngine;
using System.Collections.Generic;

public class BedContainer : InteractableObject
{
	[SerializeField]
	protected List<SnapperHolder> m_SnapperHolders;
	[SerializeField]
	protected List<Transform> m_MoveTransforms;
	/// <summary>
	/// Local positions recorded in Init; index 1 is the shared target whenever fewer than three
	/// holders are filled.
	/// </summary>
	protected Vector3[] m_InitialPositions;
	protected override void Init ()
	{
		base.Init();
		m_InitialPositions = new Vector3[m_MoveTransforms.Count];
		for (int i = 0; i < m_InitialPositions.Length; i++)
		{
			m_InitialPositions[i] = m_MoveTransforms[i].localPosition;
		}
	}
	public void Redistribute(bool silent)
	{
		List<int> indexesWithSnap = new List<int>();
		for (int i = 0; i < m_SnapperHolders.Count; i++)
		{
			if (m_SnapperHolders[i].GetAnySnappedSnapper () != null)
			{
				indexesWithSnap.Add(i);
			}
		}
		var finalPoses = new Vector3[m_MoveTransforms.Count];
		if (indexesWithSnap.Count == 3)
		{
			for (int i = 0; i < finalPoses.Length; i++)
			{
				finalPoses[i] = m_InitialPositions[i];
			}
		}
		else if (indexesWithSnap.Count == 2)
		{
			for (int i = 0; i < finalPoses.Length; i++)
			{
				finalPoses[i] = m_InitialPositions[1];
			}
			// With two filled, for example holders 0 and 2, each of them goes three quarters of
			// the way from start 1 toward start 0 or start 2, and every other transform stays at
			// start 1.
			finalPoses[indexesWithSnap[0]] = 0.75f* m_InitialPositions[0] + 0.25f * m_InitialPositions[1];
			finalPoses[indexesWithSnap[1]] = 0.75f * m_InitialPositions[2] + 0.25f * m_InitialPositions[1];
		}
		else if (indexesWithSnap.Count <= 1)
		{
			for (int i = 0; i < finalPoses.Length; i++)
			{
				finalPoses[i] = m_InitialPositions[1];
			}
		}
		for (int i = 0; i < finalPoses.Length; i++)
		{
			var tween = m_MoveTransforms[i].gameObject.GetComponent<TweenLocalPosition>();
			if(tween != null)
			{
				DestroyImmediate(tween);
			}
			// With no filled holder, transforms jump straight to their targets instead of
			// tweening.
			if(indexesWithSnap.Count == 0)
			{
				m_MoveTransforms[i].localPosition = finalPoses[i];
			}
			else
			{
				TweenLocalPosition.Begin(m_MoveTransforms[i].gameObject, 0.4f, m_MoveTransforms[i].localPosition, finalPoses[i], null, UITweener.Method.EaseIn);
			}
		}
	}
}
