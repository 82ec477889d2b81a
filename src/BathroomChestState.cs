/*
 * After the base chest opens or closes, the linked holder refreshes its objects. With no holder
 * assigned, only the base toggle runs.
 */
using UnityEngine;

public class BathroomChestState : ChestState 
{
	[SerializeField]
	protected SkryniosUnlimitedSH m_Holder;

	protected override void ToggleChestSilent(bool o, bool silent)
	{
		base.ToggleChestSilent(o, silent);

		if (m_Holder != null)
		{
			m_Holder.RefreshObjects();
		}
	}
}
