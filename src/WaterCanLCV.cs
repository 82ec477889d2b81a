/*
 * Watering can visual that ties a particle stream to pouring. Emission runs between StartPour and
 * EndPour, and the particles take the liquid's colour.
 */
using UnityEngine;

public class WaterCanLCV : LiquidContainerVisual
{
    [SerializeField]
    protected ParticleSystem m_Particles;

    public override void StartPour(LiquidContainer slave)
    {
        base.StartPour(slave);

        m_Particles.EnableEmission(true);
    }
    public override void EndPour()
    {
        base.EndPour();

        m_Particles.EnableEmission(false);
    }
    public override void SetLiquidColor(Color c)
    {
        base.SetLiquidColor(c);
        m_Particles.SetStartColor(c);
    }

    protected override void DirectionChange(int dir)
    {
        Vector3 localScale = m_Particles.transform.localScale;
        // dir becomes the x scale, so -1 mirrors the stream to the other side.
        localScale.x = dir;
        m_Particles.transform.localScale = localScale;
    }
}
