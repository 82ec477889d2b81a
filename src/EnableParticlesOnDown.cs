/*
 * Emits particles only while the object is pressed. Emission is turned on by ActionDown and off by
 * ActionUp and after loading. If no system is assigned, it uses a ParticleSystem on the same
 * object.
 */
using UnityEngine;

public class EnableParticlesOnDown : InteractableObject
{
    [SerializeField]
    protected ParticleSystem m_Particles;

    protected override void Init()
    {
        base.Init();

        if (m_Particles == null)
        {
            m_Particles = GetComponent<ParticleSystem>();
        }
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        m_Particles.EnableEmission(true);
    }


    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);

        m_Particles.EnableEmission(false);
    }

    public override void PostLoad()
    {
        base.PostLoad();

        m_Particles.EnableEmission(false);
    }
}
