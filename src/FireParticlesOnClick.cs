/*
 * When pressed, spawns the configured particle effect and plays the configured sound at this
 * transform.
 */
using UnityEngine;

public class FireParticlesOnClick : InteractableObject
{
    [SerializeField]
    protected ParticleType m_Particles;
    [SerializeField]
    protected SoundType m_Sound;
    [SerializeField]
    protected bool m_UseTransformPosition;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        
        Vector3 pos = new Vector3(0f, 0f, 0f);
        
        pos = this.transform.position;
        // The effect is moved 0.05 along negative z from the object's position.
        pos.z -= 0.05f;

        // Unless m_UseTransformPosition is set, x and y come from the pointer position.
        if (!m_UseTransformPosition)
        {
            pos.x = mousePosition.x;
            pos.y = mousePosition.y;
        }

        ParticleManager.CreateEffect(m_Particles, pos, 2f);

        SoundManager.Instance.CreateAudio(m_Sound.m_SoundEnum, 0, false, transform, true);
    }
}
