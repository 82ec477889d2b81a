/*
 * Trash can that accepts a snap only while the toilet is open and the linked holder is empty,
 * followed by the base checks.
 */
using UnityEngine;

public class ToiletTrashCan : TrashCan {
    [SerializeField]
    protected Toilet m_Toilet;
    [SerializeField]
    protected SnapperHolder m_SnapperHolder;

	public override bool CanSnap (Snapper snapper)
	{
		return 	m_Toilet.IsOpen() && m_SnapperHolder.GetAnySnappedSnapper() == null && base.CanSnap(snapper);
	}	
}
