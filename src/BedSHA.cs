/*
 * After a silent snap or any release, asks the bed container, when one is set, to recompute
 * positions for the new snap count.
 */
using UnityEngine;

public class BedSHA : SnapperHolderAnimation
{
	[SerializeField]
	protected BedContainer m_Container;

	protected override void SnapSilent (Snapper snapper)
	{
		base.SnapSilent(snapper);
		if(m_Container != null)
		{
			m_Container.Redistribute(false);
		}
    }
	
	public override void Release (Snapper snapper)
	{
		base.Release(snapper);
		if(m_Container != null)
		{
			m_Container.Redistribute(false);
		}
    }
}
