/*
 * Two-state room whose animation, hidden objects and particles follow its on state. Drill counts a
 * timer down by frame time on each call and opens the room when it runs out. Closing rearms the
 * timer at 2, and opening sets it to float.MinValue so Drill does nothing until the room closes
 * again.
 */
using UnityEngine;

public class DiamondsSecretRoom : Simple2StateObjectWithActionDown
{
        [SerializeField]
        protected OptiTwoStateAnimationController m_Animation;
        [SerializeField]
        protected HideCandidates m_HiddenObjects;
        [SerializeField]
        protected ParticleSystem m_OpenParticles;
        [SerializeField]
        protected ParticleSystem m_CloseParticles;

        protected float m_Time;

        protected override void SetOn(bool on, bool silent)
        {
                base.SetOn(on, silent);
                // Example: with Drill called every frame at 60 fps, about 0.0167 is removed per
                // call, so the room opens after roughly 120 calls.
                m_Time = on ? float.MinValue : 2;
                m_Animation.SetAnimationEndMethod(OnAnimationFinished);
                m_Animation.Play(on, silent);
                // A silent change jumps straight to the final hidden-object state. An animated
                // change only removes physics, and OnAnimationFinished applies the final state.
                m_HiddenObjects?.SetState(silent ? (on ? HideState.Normal : HideState.NoVisual) : HideState.NoPhysics);

                if (!silent)
                {
                        // Close particles play on every non-silent change, and open particles are
                        // added only when opening.
                        m_CloseParticles.Play();

                        if (on)
                        {
                                m_OpenParticles.Play();
                        }
                }
        }

        /// <summary>
        /// Registered in SetOn as the animation end callback; it receives the direction of the
        /// animation that just finished.
        /// </summary>
        protected void OnAnimationFinished(bool on)
        {
                m_HiddenObjects?.SetState(on ? HideState.Normal : HideState.NoVisual);

                if (on)
                {
                        SoundManager.Instance.CreateAudio(CastleSounds.MagicDust, 0, false, this.transform, true, null);
                }
        }

        public void Drill()
        {
                if (m_Time > 0)
                {
                        m_Time -= Time.deltaTime;

                        if (m_Time <= 0)
                        {
                                SetOn(true);
                        }
                }
        }
}
