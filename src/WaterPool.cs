/*
 * Each press spawns a particle effect at the press position with no parent transform, and plays a
 * sound attached to the pool's own transform.
 */
using UnityEngine;

public class WaterPool : InteractableObject
{
    [SerializeField] protected ParticleType m_ParticleType;
    [SerializeField] protected SoundType m_SoundType;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        ParticleManager.CreateEffect(m_ParticleType, mousePosition, null, 2f);
        SoundManager.Instance.CreateAudio(m_SoundType, 0, false, transform);
    }
}
