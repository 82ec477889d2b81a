/*
 * Key holder that shows the fairy holding the key while something is snapped, and the free fairy
 * once it is released.
 */
using UnityEngine;

public class FejaKeySH : SnapperHolder
{
    [SerializeField]
    protected GameObject m_FairyHolding;
    [SerializeField]
    protected GameObject m_FairyFree;

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        ToggleFairyState(true);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        ToggleFairyState(false);
    }

    private void ToggleFairyState(bool hold)
    {
        // Exactly one of the two fairy objects is active at a time.
        m_FairyFree.SetActive(!hold);
        m_FairyHolding.SetActive(hold);
    }
}
