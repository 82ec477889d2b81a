/*
 * Accepts only spice items into a pot. Each snap tints the parent LiquidContainer with the spice
 * color, and the default particles are recolored to the container's current color.
 */
using UnityEngine;

public class MiniPuodasSpeciesSH : SnapperHolderDestroy
{
    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        FoodParameters fp = snapper.GetComponent<FoodParameters>();
        // Items without FoodParameters, or not marked as spices, are rejected before the base
        // checks run.
        if (fp == null)
        {
            return false;
        }

        if (!fp.m_IsSpices)
        {
            return false;
        }

        return base.CanSnapOnlyObjectTest(snapper);
    }

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);

        GetParentObject().Run((LiquidContainer lc) =>
        {
            FoodParameters fp = snapper.GetComponent<FoodParameters>();
            lc.SetColor(fp.m_Color, 0.5f);
        });
    }

    protected override GameObject PlayDefaultParticles(Transform snapper)
    {
        var temp = base.PlayDefaultParticles(snapper);

        GetParentObject().Run((LiquidContainer lq) =>
        {
            // Every child ParticleSystem of the spawned effect gets the container color as its
            // start color.
            temp.transform.StaticRunChilds<ParticleSystem>(s =>
            {
                var main = s.main;
                main.startColor = lq.GetColor();
            }, false);
        });

        return temp;
    }


}
