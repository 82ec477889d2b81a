/*
 * A plant pot's liquid container that asks m_PlantHouse for a flower once the pot is at least 90
 * percent full.
 */
using UnityEngine;

public class PlantHouseLC : LiquidContainer
{
    [SerializeField]
    protected PlantHouseIC m_PlantHouse;

    public override int ChangeLiquidLevel(int delta, LiquidContainer source, Color color = default(Color), bool ignoreDeltaForColor = false)
    {
        // The check runs before the delta is applied, so the flower appears on the call after the
        // level reaches 90: going from 85 to 95 creates none, and the next call does.
        if(GetLiquidFillRate() >= 90)
        {
            m_PlantHouse.CreateFlower();
        }

        return base.ChangeLiquidLevel(delta, source, color, ignoreDeltaForColor);
    }

    public override void EndToBePoured(LiquidContainer master)
    {
        base.EndToBePoured(master);

        // A pour that ends below 90 percent is discarded entirely.
        if (GetLiquidFillRate() < 90)
        {
            m_LiquidValue = 0;
        }
    }
}
