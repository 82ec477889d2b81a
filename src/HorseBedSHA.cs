/*
 * Sets a snapped horse's facing from the bed's configured direction before the base snap runs.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HorseBedSHA : SnapperHolderAnimation
{
    [SerializeField] protected HorseSnapDirection m_Direction;

    public override void Snap(Snapper snapper)
    {
        // Animated snaps onto a directional bed reset the horse to unflipped. Silent snaps below
        // use Right for flipped and Left for unflipped.
        if (m_Direction != HorseSnapDirection.Neutral)
            snapper.GetParentObject().Run<FlipObjectDragger>(d => { d.SetFlip(false); });
        base.Snap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        if (m_Direction == HorseSnapDirection.Right)
            snapper.GetParentObject().Run<FlipObjectDragger>(d => { d.SetFlip(true); });
        else if (m_Direction == HorseSnapDirection.Left)
            snapper.GetParentObject().Run<FlipObjectDragger>(d => { d.SetFlip(false); });
        base.SnapSilent(snapper);
    }
}
