/*
 * Lights a lamp when an object carrying a diamond snaps in. The light takes the diamond's color,
 * flickers, emits particles and enables the zigzag flyers. Releasing or resetting turns all of
 * these off.
 */
using UnityEngine;

public class LampSH : DiamondSnapperHolder
{
    [SerializeField] protected SpriteAlphaFlickering m_LightFlickering;
    [SerializeField] protected ParticleSystem m_Particles;
    [SerializeField] protected RandomZigZagFlyHub m_ZigZags;

    protected Color m_Color;

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        // With several Diamond children, the last one's color remains.
        snapper.GetParentObject().RunChilds<Diamond>((d => {
            var color = MultiDiamondMeshExporter.Instance.GetColor(d.GetColor());
            this.EnableLight(true, color);
        }));

        // The "lamp" key matches the disable call in Release.
        m_ZigZags?.Enable(true, "lamp");
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        this.EnableLight(false, m_Color);

        m_ZigZags?.Enable(false, "lamp");
    }

    private void EnableLight(bool value, Color color)
    {
        // The color is stored so Release and ResetState can turn the light off without supplying a
        // new color.
        m_Color = color;
        m_LightFlickering.GetComponent<SpriteRenderer>().color = color;
        m_LightFlickering.SetOn(value);

        if (m_Particles != null)
        {
            m_Particles.EnableEmission(value);
        }
    }

    public override void ResetState()
    {
        this.EnableLight(false, m_Color);
        m_LightFlickering.Reset();
    }
}
