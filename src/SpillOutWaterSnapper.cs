/*
 * Empties a liquid container when it snaps into a holder whose transform name matches m_SnapName.
 * After 0.3 s, a splash effect tinted with the liquid color appears at the effect point, a splash
 * sound plays, and the level is set to zero.
 */
using UnityEngine;
using System.Collections;

public class SpillOutWaterSnapper : Snapper
{
    [SerializeField]
    protected Transform m_EffectPositionTransform;

    [SerializeField]
    protected LiquidContainerVisual m_Liquid;

    [SerializeField]
    protected string m_SnapName;

    public override void OnSnappedSilent(SnapperHolder snapperHolder)
    {
        base.OnSnappedSilent(snapperHolder);

        if (snapperHolder.GetSnapperHolderTransformName() == m_SnapName)
        {
            SpillWater();
        }
    }

    public void SpillWater()
    {
        // An empty container does nothing, so no splash is shown.
        if (m_Liquid.GetLiquidFillRate() > 0)
        {
            StartCoroutine(SpillMethod(0.3f));
        }
    }

    protected IEnumerator SpillMethod(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        var color = m_Liquid.GetColor();

        var effect = ParticleManager.CreateEffect(ParticleType.WaterSplashEffect, m_EffectPositionTransform.position);

        var particles = effect.GetComponentsInChildren<ParticleSystem>();
        foreach (var p in particles)
        {
            var main = p.main;
            main.startColor = color;
        }

        SoundManager.Instance.CreateAudio(CastleSounds.WaterSplash, parent: transform);

        // The current color is kept while the level drops to zero.
        m_Liquid.Fill(0, color);
    }

    public override void ResetState()
    {
        base.ResetState();
        // Cancels a spill that is still waiting on its delay.
        StopAllCoroutines();
    }


}
