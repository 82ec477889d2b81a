/*
 * A flip dragger for the griffin. Each real flip change is passed on to the griffin's Verlet lines
 * and its rotator. After loading, the flip state is taken from the sign of the x scale.
 */
using Newtonsoft.Json;
using UnityEngine;

public class GriffinDragger : FlipObjectDragger
{
    [SerializeField]
    protected LineOnVerlet[] m_Lines;
    [SerializeField]
    protected DragonRotator m_Rotator;

    [SerializeField]
    protected Transform m_Center;

    public override void SetFlip(bool flip)
    {
        // Only a change goes further. This stops the rotator from mirroring its z twice for the
        // same state.
        if (flip != m_Flip)
        {
            base.SetFlip(flip);

            foreach (var line in m_Lines)
            {
                line.SetFlip(flip);
            }

            m_Rotator.SetFlip(flip);
        }
    }

    public override void PostLoad()
    {
        base.PostLoad();
        // A positive x scale means flipped.
        SetFlip(transform.localScale.x > 0);
    }

    public override Vector3 GetSelectionPositionDecenter()
    {
        Vector3 centerDif = m_Center.position - transform.position;
        Vector3 result = base.GetSelectionPositionDecenter();
        // x is replaced with the negated horizontal offset of the centre. A centre 0.5 units to
        // the right gives x = -0.5.
        result.x = -centerDif.x;
        return result;
    }
}
