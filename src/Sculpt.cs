/*
 * A breakable stone piece that counts tool hits and hides all its stone parts once
 * m_HitsCountForOneSection hits are reached. Hit plays a random chip sound and raises the count
 * through BreakOffStone. It then shows either hit particles at the impact point, or crush
 * particles at a section transform followed by a call to MultiSculpt. The hit count is the whole
 * saved state; ApplyState and ResetState only re-run BreakOffStone, with no sound or particles.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sculpt : InteractableObject
{
    [SerializeField]
    protected List<Transform> m_Transforms;
    [SerializeField]
    protected int m_HitsCountForOneSection;
    [SerializeField]
    protected ParticleType m_HitParticles;
    [SerializeField]
    protected ParticleType m_CrushParticles;
    [SerializeField]
    protected MultiSculpt m_MultiSculpt;

    protected int m_Hits;

    public bool IsAvailable()
    {
        return m_Hits < m_HitsCountForOneSection;
    }
    public bool IsCrushed()
    {
        return m_Hits >= m_HitsCountForOneSection;
    }

    public void Hit(Vector3 position)
    {
        string[] sounds = new string[] { CastleSounds.Floor1.Kirtiklis1, CastleSounds.Floor1.Kirtiklis2, CastleSounds.Floor1.Kirtiklis3 };
        int index = Random.Range(0, sounds.Length);
        SoundManager.Instance.CreateAudio(sounds[index], 0.0f, false, transform, true);

        BreakOffStone(m_Hits + 1);

        // With m_HitsCountForOneSection = 3, hits 1 and 2 show hit particles; hit 3 gives
        // sectionIndex 3 / 3 - 1 = 0 and crushes.
        if (m_Hits % m_HitsCountForOneSection == 0)
        {
            int sectionIndex = m_Hits / m_HitsCountForOneSection - 1;
            Vector3 position3 = m_Transforms[sectionIndex].position;
            // The crush effect is moved one unit along -z.
            position3.z -= 1;
            ParticleManager.CreateEffect(m_CrushParticles, position3, 2.0f);

            m_MultiSculpt?.CrushMade();
        }
        else
        {
            // The hit effect is moved one unit along -z.
            position.z -= 1;
            ParticleManager.CreateEffect(m_HitParticles, position, 2.0f);
        }
    }

    protected void BreakOffStone(int n)
    {
        m_Hits = n;

        // Every part stays visible while hits are below the count, and all parts hide together at
        // the threshold.
        for (int i = 0; i < m_Transforms.Count; i++)
            m_Transforms[i].gameObject.SetActive(m_Hits < m_HitsCountForOneSection);
    }

    public override StateMicroSaveData GetState()
    {
        var data = new IntMicroSaveData
        {
            ValueI = m_Hits
        };
        return data;
    }
    public override void ResetState()
    {
        base.ResetState();

        BreakOffStone(0);
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        var d = (IntMicroSaveData)data;

        BreakOffStone(d.ValueI);
    }
}
