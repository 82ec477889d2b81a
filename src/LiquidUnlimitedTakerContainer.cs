/*
 * Accepts or gives any amount without storing it and always reads empty, so it never fills; added
 * liquid only tints its colour.
 */
using UnityEngine;

public class LiquidUnlimitedTakerContainer : LiquidContainer
{
    public override int ChangeLiquidLevel(int delta, LiquidContainer source, Color c = default, bool ignoreDeltaForColor = false)
    {
        if (c != default(Color) && delta > 0)
        {
            // The weight is delta over 1000, e.g. 20 points mixes 0.02.
            m_LiquidColor = Color.Lerp(m_LiquidColor, c, delta / 1000.0f);
        }

        return delta;
    }

    public override int GetLiquidFillRate()
    {
        return 0;
    }
}
