/*
 * A Kaitlente that always reports itself hot, and refuses every snap while m_VacansyCheckHolder
 * has any snapper snapped.
 */
using UnityEngine;

public class KaitlenteAlways : Kaitlente
{
    [SerializeField]
    protected SnapperHolder m_VacansyCheckHolder;

    public override bool CanSnap(Snapper snapper) {
        if (m_VacansyCheckHolder != null && m_VacansyCheckHolder.GetAnySnappedSnapper() != null) {
            return false;
        }

        return base.CanSnap(snapper);
    }

    public override bool IsHot() {
        return true;
    }
}
