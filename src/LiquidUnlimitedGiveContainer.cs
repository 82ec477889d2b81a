/*
 * Reports itself always full, so as a giver it never runs dry.
 */
using UnityEngine;

public class LiquidUnlimitedGiveContainer : LiquidUnlimitedTakerContainer
{
    public override int GetLiquidFillRate()
    {
        return 100;
    }
}
