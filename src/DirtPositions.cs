/*
 * After loading, places one new dirt instance under a random slot transform that has no children
 * yet. If every slot is occupied, nothing is created.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirtPositions : ObjectInstanceCreator
{
	[SerializeField]
	protected Transform[] m_Positions;

	public override void PostLoad ()
	{
		RecreateDirt ();
	}

	protected Transform GetRandomTransform()
	{
		List<Transform> result = new List<Transform> ();
		foreach (Transform obj in m_Positions) {
			// A slot counts as free only when it has no child transforms.
			if (GameObjectHelper.GetChildTransforms (obj).Length == 0) {
				result.Add (obj);
			}
		}

		if (result.Count > 0) {
			return result [Random.Range (0, result.Count)];
		}

		return null;
	}

	protected void RecreateDirt()
	{
		Transform t = GetRandomTransform ();
		if (t != null) {
			GameObject c = CreateObject ();
			// Parenting first and then zeroing localPosition puts the dirt exactly at the slot.
			c.transform.parent = t;
			c.transform.localPosition = Vector3.zero;
		}
	}
}
