/*
 * One slot of a sculpt assembly. Snapping forgets the optional hint, and both snap effects and
 * PostLoad ask the shared center to check whether all slots are filled.
 */
using UnityEngine;

public class SculptSnapperHolder : SnapperHolder
{
    [SerializeField]
    protected SculptSnapperHolderCenter m_Center;

    [SerializeField]
    protected StaticHint m_Hint;

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);

        if (m_Hint != null)
            m_Hint.Forget();
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);

        m_Center.Refresh();
    }

    public override void PostLoad()
    {
        base.PostLoad();

        m_Center.Refresh();
    }
}
