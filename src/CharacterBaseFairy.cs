/*
 * Fairy character: it installs fairy emotions before the base start-up and shapes its wet-particle
 * effect as a thin strip that emits slowly.
 */
using UnityEngine;

public class CharacterBaseFairy : CharacterBase
{
    public override void Start()
    {
        // Assigned before base.Start, so it is already set when the base start-up runs.
        m_Emotions = new CharacterEmotionsFairy(this);
        base.Start();
    }

    protected override void CreateWetnessEffect()
    {
        m_WetEffect = ParticleManager.CreateEffect(ParticleType.WetParticle, new Vector3(-0.015f, 0.3f, -0.01f), Vector3.one, transform);
        ParticleSystem.ShapeModule shape = m_WetEffect.GetComponent<ParticleSystem>().shape;
        ParticleSystem.MainModule main = m_WetEffect.GetComponent<ParticleSystem>().main;
        ParticleSystem.EmissionModule emission = m_WetEffect.GetComponent<ParticleSystem>().emission;
        // The module structs write straight through to the particle system. The result is a flat
        // emitter 0.35 wide, with particles living 1.3s, emitted at 3 per second.
        shape.scale = new Vector3(0.35f, 0, 0.01f);
        main.startLifetime = 1.3f;
        emission.rate = new ParticleSystem.MinMaxCurve(3);
    }
}
