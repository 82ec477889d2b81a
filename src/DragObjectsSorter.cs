/*
 * Sorts the children by name and stacks them at zero x and y with a fixed z step. For example,
 * with ZetIntervals 0.1 the third child sits at z 0.2.
 */
using UnityEngine;
using System.Linq;

public class DragObjectsSorter : AdvancedMonoBehaviour
{
	[SerializeField]
	protected float ZetIntervals;
	[SerializeField]
	protected GameObject RemoteFingerPrefab;

	public void Refresh()
	{
		var childs = transform.GetChildTransforms().ToList ();
		childs.Sort(delegate(Transform a, Transform b){return a.name.CompareTo(b.name);});

		Vector3 position = Vector3.zero;

		foreach (var it in childs)
		{
			it.localPosition = position;
			position.z += ZetIntervals;
		}
	}

	public GameObject GetRemoteFingerPrefab()
	{
		return RemoteFingerPrefab;
	}
}
