/*
 * When a snapped item's name, with its id truncated, is in the configured list, every PhysicsBody
 * on that item is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class StiklinesSnapperHolder : SnapperHolder
{
	[SerializeField]
	protected List<string> m_NamesOfNonUnssnapping = new List<string>();

	protected override void SnapSilent(Snapper snapper)
	{
		// Items whose names are not in the list are left as they are.
		if (m_NamesOfNonUnssnapping.Contains(RegistratorNamesAndIds.TruncateId(snapper.name)))
		{
			foreach (PhysicsBody component in snapper.GetComponents<PhysicsBody>())
			{
				GameObjectHelper.Destroy(component);
			}
		}
	}
}
