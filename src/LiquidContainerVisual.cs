/*
 * Liquid container that shows its level and colour. Init gathers materials and sprite renderers
 * under m_MaterialsTransforms; after each level, fill, colour or loaded-state change, all of them
 * are tinted and the animation factor is set to the fill fraction.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiquidContainerVisual : LiquidContainer
{
    [SerializeField]
    protected OptiMomentFactorAnimation m_Animation;

    protected List<Material> m_Materials = new List<Material>();
    protected List<SpriteRenderer> m_Sprites = new List<SpriteRenderer>();
    protected string m_ClipName = string.Empty;
    [SerializeField]
    protected List<Transform> m_MaterialsTransforms;

    protected override void Init()
    {
        base.Init();

        // Materials come from renderers found on each transform, sprites from its children,
        // skipping renderers without a sprite.
        foreach (var item in m_MaterialsTransforms)
        {
            StaticRun<Renderer>(item, r =>
            {
                m_Materials.Add(r.material);
            }
               );

            StaticRunChilds<SpriteRenderer>(item, r =>
            {
                if (r.sprite != null)
                {
                    m_Sprites.Add(r);
                }
            }
               );
        }

        RefreshLiquidLevelVisual();
    }

    protected void OnEnable()
    {
        if (m_ClipName != string.Empty)
        {
            RefreshLiquidLevelVisual();
        }
    }

    public override int ChangeLiquidLevel(int delta, LiquidContainer source, Color c = default, bool ignoreDeltaForColor = false)
    {
        int res = base.ChangeLiquidLevel(delta, source, c, ignoreDeltaForColor);
        RefreshLiquidLevelVisual();
        return res;
    }

    public virtual void RefreshLiquidLevelVisual()
    {
        SetLiquidColor(m_LiquidColor);

        // Fraction of capacity clamped to 0..1: 750 points with m_MaxValue 1.5 gives 0.5.
        float factor = Mathf.Clamp(m_LiquidValue / 1000f / Parameters().m_MaxValue, 0, 1);
        m_Animation.SetF(factor);
    }

    public virtual void SetLiquidColor(Color c)
    {
        foreach (var m in m_Materials)
        {
            m.color = c;
        }
        foreach (var m in m_Sprites)
        {
            m.color = c;
        }
    }

    public override void Fill(int proc, Color color)
    {
        base.Fill(proc, color);

        RefreshLiquidLevelVisual();
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is LiquidContainerMicroSaveData)
        {
            // Refreshes only when the base has actually applied the data.
            base.ApplyState(data);
            RefreshLiquidLevelVisual();
        }
    }

    public override void SetColor(Color color, float lerp)
    {
        base.SetColor(color, lerp);

        RefreshLiquidLevelVisual();
    }

}
