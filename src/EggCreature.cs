/*
 * Egg creature that installs its own emotion controller, uses a resized wet-particle effect, and
 * blinks at random intervals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggCreature : CharacterBase
{
    public override void Start()
    {
        base.Start ();
        m_Emotions = new CharacterEmotionsEggCreatures(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Blink());
    }

    protected override void CreateWetnessEffect()
    {
        m_WetEffect = ParticleManager.CreateEffect(ParticleType.WetParticle, new Vector3(-0.13f, 0.44f, -0.01f), Vector3.one, transform, -1);
        var particleSystemShape = m_WetEffect.GetComponent<ParticleSystem>().shape;
        var particleSystemMain = m_WetEffect.GetComponent<ParticleSystem>().main;
        particleSystemShape.scale = new Vector3(0.62879f, 0, 0.01f);
        particleSystemMain.startLifetime = 1.6f;
    }

    /// <summary>
    /// The int overload of Random.Range excludes the upper bound, so the waits are 4 to 7 whole
    /// seconds. "Blink" restarts from its beginning on animator layer 1. Each OnEnable starts a new
    /// loop.
    /// </summary>
    private IEnumerator Blink()
    {
        while (true)
        {
            int WaitSeconds = Random.Range(4, 8);
            yield return new WaitForSeconds(WaitSeconds);
            m_Animator.Play("Blink", 1, 0f);
        }
    }
}
