/*
 * Container that dissolves the food inside it once it is empty and its partner container is a
 * cauldron. EndPour and AddedAsTarget both lead to AttemptDestroyFood. That method finds the
 * partner, falling back to a ByPassLiquidContainer child, and runs DestroyFood when the partner is
 * a cauldron, the fill rate is zero and the option is on. DestroyFood shrinks each food item away
 * and sends the averaged food color to the partner's eaters as particles.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiquidContainer_Transparent : LiquidContainerVisual
{
    [SerializeField]
    [Range(0, 1)]
    protected float m_FrontTransparency;
    [SerializeField]
    [Range(0, 1)]
    protected float m_BackTransparency;
    [SerializeField]
    protected List<Transform> m_ByPassCheckTransforms;
    [SerializeField]
    protected bool m_DestroyFoodOnEmpty = true;

    protected void DestroyFood(LiquidContainer source)
    {
        int foodExist = 0;
        float rr = 0;
        float gg = 0;
        float bb = 0;
        AdvancedMonoBehaviour.StaticRunChilds<FoodParameters>(base.transform,
            f =>
            {
                AdvancedMonoBehaviour.StaticRunChilds<BehaviourModelBase>(f.transform, b =>
                {
                    // Adds the color of each FoodParameters on the model; foodExist counts them
                    // for the average.
                    b.Run<FoodParameters>(p => { foodExist++; rr += p.m_Color.r; gg += p.m_Color.g; bb += p.m_Color.b; });
                    b.UnLockForced();
                    StandardMoveShrinkDestroyPlacementModelParams parameters = 
                    new StandardMoveShrinkDestroyPlacementModelParams(f.transform.parent, f.transform.localPosition, f.transform.localEulerAngles, null);
                    b.CreatePlacementModel("ShrinkDestroy", string.Empty, parameters);
                }, false);
            }, false);
        if (foodExist > 0 && source != null)
        {
            ObjectBase obj = source.GetParentObject();
            if(obj != null)
            {
                // Plain mean per channel; for example, red (1,0,0) and blue (0,0,1) food give
                // (0.5,0,0.5).
                Color c = new Color(rr / foodExist, gg / foodExist, bb / foodExist, 1);
                obj.RunChilds<MouthEater, ObjectBase>(m => m.EatFoodParticles(c));
            }
        }
    }

    public override void EndPour()
    {
        // Read before base.EndPour, so the partner of the finished pour is still at hand
        // afterwards.
        LiquidContainer buff = m_CurrentTarget;
        base.EndPour();        
        AttemptDestroyFood(buff);
    }

    protected void AttemptDestroyFood(LiquidContainer source)
    {
        if (source == null)
        {
            // With no direct partner, the source of a ByPassLiquidContainer child is used; if
            // there are several, the last one visited wins.
            this.RunChilds<ByPassLiquidContainer>(bp => source = bp.GetSourece());
        }
        // destroy food
        if(source != null && source.Parameters().m_ContainerType == LiquidContainerType.Cauldron && GetLiquidFillRate() == 0 
            && m_DestroyFoodOnEmpty)
        {
            DestroyFood(source);
        }
    }

    protected override void AddedAsTarget(LiquidContainer lq)
    {
        AttemptDestroyFood(lq); 
    }

    protected override bool MustGiveLiquid(LiquidContainer opponent)
    {
        // If any listed transform has a ByPassLiquidContainer below it, this container does not
        // give liquid, whatever the base rule says.
        foreach (Transform t in m_ByPassCheckTransforms)
        {
            bool found = false;
            AdvancedMonoBehaviour.StaticRunChilds<ByPassLiquidContainer>(t, bplq => found = true, false);
            if (found)
            {
                return false;
            }
        }
        return base.MustGiveLiquid(opponent);
    }
}
