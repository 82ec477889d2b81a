/*
 * Holder with a face. Snapping an object shows the first body asset and shifts the nose and eyes
 * into a holding pose. Releasing shows the second asset and moves them back. Snapped objects sit
 * tilted -45 degrees at a slot offset, and snapping is refused while this object's own collider is
 * off.
 */
using UnityEngine;
using SVGImporter;

public class FejaRaktoSH : SnapperHolder
{
    public SVGImporter.SVGRenderer m_FejaBody;
    public SVGImporter.SVGAsset[] m_Fejos;
    public Transform m_FejosAkisL,m_FejosAkisR,m_FejosBurna;

    public override bool CanSnap(Snapper snapper)
    {
        if (!GetComponent<Collider2D>().enabled) return false;
        return base.CanSnap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        // m_Fejos needs at least two entries: index 0 while holding, index 1 after release.
        m_FejaBody.vectorGraphics = m_Fejos[0];
        MoveFace(true);
    }
    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        m_FejaBody.vectorGraphics = m_Fejos[1];
        MoveFace(false);
    }

    public override Vector3 GetSnapRotation(Snapper snapper)
    {
        // Every snapper gets the same fixed tilt, whatever its own rotation offset.
        return new Vector3(0, 0, -45);
    }
    public override Vector3 GetSnapPosition(Snapper snapper ,int freeSpot)
    {
        // The snapper's offset for this holder, minus the offset of its ObjectBottom, plus the
        // slot's offset. The snapper must carry an ObjectBottom.
        return snapper.GetPositionOffset(this) - snapper.GetComponent<ObjectBottom>().GetOffset() + Parameters().m_Offsets[freeSpot];
    }

    void MoveFace(bool toHolding)
    {
        Vector3 nose = Vector3.zero;
        Vector3 eyeL = Vector3.zero;
        Vector3 eyeR = Vector3.zero;
        // Two fixed local-position poses for the nose and eyes. The zero defaults above are always
        // overwritten.
        if (toHolding)
        {
            nose = new Vector3(0.02f, 0.08f, -0.001f);
            eyeL = new Vector3(-0.068f, 0.012f, 0);
            eyeR = new Vector3(0.075f, -0.008f, 0);
        }
        else
        {
            nose = new Vector3(-0.01f, 0.14f, -0.001f);
            eyeL = new Vector3(-0.11f, 0.06f, 0);
            eyeR = new Vector3(0.035f, 0.065f, 0);
        }
        m_FejosBurna.transform.localPosition = nose;
        m_FejosAkisL.transform.localPosition = eyeL;
        m_FejosAkisR.transform.localPosition = eyeR;
    }
}
