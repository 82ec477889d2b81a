/*
 * Flower slot of the plant house. Snapping finalizes the flower's current behaviour model at once
 * and hides the small placeholder flower. Releasing empties the linked pot and shows the
 * placeholder again.
 */
using UnityEngine;

public class PlantHouseSH : SnapperHolderNoSnap
{
    [SerializeField]
    protected PlantHouseLC m_LiquidContainer;

    [SerializeField]
    protected Transform m_FlowerSmall;

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);

        snapper.GetParentObject().Run<BehaviourModelBase>((b) => { b.GetCurModel().InstantFinalization(); });
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        if (m_FlowerSmall != null)
            m_FlowerSmall.gameObject.SetActive(false);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        // Filling with 0 resets the pot, so a new flower needs another pour up to 90 percent.
        m_LiquidContainer.Fill(0, m_LiquidContainer.GetColor());

        if (m_FlowerSmall != null)
            m_FlowerSmall.gameObject.SetActive(true);
    }
}
