/*
 * Accepts food only when the plate itself is not held by a PickNickBoxSnapperHolder and the
 * alternate holder is empty, then applies the bottom holder's rules.
 */
using UnityEngine;

public class PlateFoodSnapperHolder : BottomSnapperHolder
{
    [SerializeField]
    protected SnapperHolder m_AlternateSnapperHolder;

    public override bool CanSnap(Snapper snapper)
    {
        Snapper curSnapper = GetComponent<Snapper>();

        if (curSnapper.GetSnapperHolder() != null && curSnapper.GetSnapperHolder() is PickNickBoxSnapperHolder)
        {
            return false;
        }

        return m_AlternateSnapperHolder.GetAnySnappedSnapper() == null && base.CanSnap(snapper);
    }

    public SnapperHolder GetAlternateSnapperHolder()
    {
        return m_AlternateSnapperHolder;
    }




}
