/*
 * Two-state water tap. Turning it on wets every BathtubSH in m_SnapperHolders, enables the water
 * collider and particle emission, and unpauses a looping sound created once in Init. Non-silent
 * toggles also fire the Spin trigger and play a one-shot open or close sound.
 */
using UnityEngine;

public class DusoRankena : Simple2StateObjectWithActionDown
{
	[SerializeField]
	protected ParticleSystem 				m_Water;
	[SerializeField]
    protected PhysicsBody                   m_WaterCollBody;
    [SerializeField]
    protected SoundType                     m_OpenSoundType;
    [SerializeField]
    protected SoundType                     m_CloseSoundType;
    [SerializeField]
    protected SoundType                     m_LoopSoundType;
   	[SerializeField]
    protected BathtubSH[]					m_SnapperHolders;
    protected AudioElement                  m_Audio;

    protected override void Init()
    {
        base.Init();
		m_Audio = SoundManager.Instance.CreateAudioLoop (m_LoopSoundType.m_SoundEnum, transform);
    }

    protected override void SetOn (bool on, bool silent)
    {
        base.SetOn (on, silent);
		// Holders are updated on every call, silent or not, so restored state wets them too.
		foreach (BathtubSH h in m_SnapperHolders) {
			h.SetWet (on);
		}		
		if (!silent)
		{
			GetComponent<Animator> ().SetTrigger ("Spin");
			SoundManager.Instance.CreateAudio (m_On ? m_OpenSoundType.m_SoundEnum : m_CloseSoundType.m_SoundEnum, 0, false, transform);
		} 
        // The loop plays only while water runs; the null check covers m_Audio not being set.
        m_Audio?.Pause(!on);
		m_WaterCollBody.EnableBy (on, GetHashCode ().ToString ());
		m_Water.EnableEmission (on);
    }

    public override void ResetState()
    {
        base.ResetState();
        // Pauses the loop after the base reset, whatever the base did.
        m_Audio?.Pause(true);
    }

}
