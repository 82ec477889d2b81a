/*
 * While an object is snapped, its local z scale is 1 and its CharacterStanding z is locked.
 * Releasing unlocks it and sets the z scale to 0.05. Only the most recently snapped object is
 * remembered.
 */
using UnityEngine;

public class SnapperHolderAnimationWithZet : SnapperHolderAnimation 
{
	protected Snapper m_Zeted = null;

	public override void Release(Snapper snapper)
	{
		base.Release(snapper);
		if(m_Zeted != null)
		{
			m_Zeted.GetComponent<CharacterStanding> ().LockZet (false);
			Vector3 sc2 = m_Zeted.transform.localScale;
			sc2.z = 0.05f;
			m_Zeted.transform.localScale = sc2;
			m_Zeted = null;
		}
	}

	public override void Snap(Snapper snapper)
	{
		m_Zeted = snapper;
		Vector3 sc = snapper.transform.localScale;
		sc.z = 1;
		snapper.transform.localScale = sc;
		// The snapped object must carry a CharacterStanding.
		snapper.GetComponent<CharacterStanding> ().LockZet (true);
		base.Snap (snapper);
	}
}
