/*
 * Water stream whose pour state also drives a two-state animation and the water-flow particles,
 * with a handle squeak on changes that are not silent.
 */
using UnityEngine;

public class GryphSinkWaterPipe : WaterStream
{
    [SerializeField]
    protected OptiTwoStateAnimationController m_Anim;
    [SerializeField]
    protected ParticleSystem m_WaterFlowFX;

    protected override void SetPouring(bool value, bool silent)
    {
        base.SetPouring(value, silent);
        m_Anim.Play(value, silent);
        m_WaterFlowFX.EnableEmission(value);
        // Silent changes still set the animation and particles; only the sound is skipped.
        if (!silent)
        {
            SoundManager.Instance.CreateAudio(
                CastleSounds.Floor3.HandleSqueakClose,
                0, false, transform);
        }
    }
}
