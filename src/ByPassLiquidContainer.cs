/*
 * Passes liquid through to the LiquidContainer of the nearest DynamicObject above this object's
 * parent, so it keeps no level of its own. Level changes, fill rate and pour endings are forwarded
 * to that container. With none found, changes are reported as fully applied and the fill rate
 * reads 0. The last source is remembered until a pour ends.
 */
using UnityEngine;

public class ByPassLiquidContainer : LiquidContainer
{
    protected LiquidContainer m_Source;

    public override int ChangeLiquidLevel(int delta, LiquidContainer source, Color color = default(Color), bool ignoreDeltaForColor = false)
    {
        m_Source = source;

        LiquidContainer lc = GetParentLiquidContainer();
        if (lc != null)
        {
            return lc.ChangeLiquidLevel(delta, source, color, ignoreDeltaForColor);
        }

        // With no parent container the whole delta is returned, so a pouring source takes none of
        // it back and that liquid is gone.
        return delta;
    }

    public override int GetLiquidFillRate()
    {
        LiquidContainer lc = GetParentLiquidContainer();
        if (lc != null)
        {
            return lc.GetLiquidFillRate();
        }

        return 0;
    }

    protected override bool MustGiveLiquid(LiquidContainer opponent)
    {
        LiquidContainer lc = GetParentLiquidContainer();
        if (lc != null)
        {
            // Borrows the parent's pressed state for the base check, then restores this object's
            // own flag so its input state is unchanged.
            bool thisPressed = m_Pressed;
            m_Pressed = lc.IsPressed();
            bool res = base.MustGiveLiquid(opponent);
            m_Pressed = thisPressed;
            return res;
        }
        return false;
    }

    protected LiquidContainer GetParentLiquidContainer()
    {
        // The search starts at the parent transform, so the object owning this component is
        // skipped, and only a DynamicObject's container counts.
        Transform parent = GetParentObject().transform.parent;
        if (parent != null)
        {
            ObjectBase hiObject = parent.GetComponentInParent<ObjectBase>();
            if (hiObject != null && hiObject is DynamicObject)
            {
                LiquidContainer lq = hiObject.GetComponent<LiquidContainer>();
                return lq;
            }
        }
        return null;
    }

    public override void EndPour()
    {
        base.EndPour();

        LiquidContainer lc = GetParentLiquidContainer();
        if (lc != null)
        {
            lc.EndPour();
        }
        m_Source = null;
    }

    public override void EndToBePoured(LiquidContainer master)
    {
        base.EndToBePoured(master);

        LiquidContainer lc = GetParentLiquidContainer();
        if (lc != null)
        {
            lc.EndToBePoured(master);
        }
        m_Source = null;
    }

    /// <summary>
    /// Returns the source from the latest ChangeLiquidLevel call, or null once a pour has ended.
    /// </summary>
    public LiquidContainer GetSourece()
    {
        return m_Source;
    }
}
