/*
 * A tap-toggled torch whose lit state drives particle emission, a glow scale tween, on/off sounds
 * and a smoke puff when it goes out. Only the lit state is saved: GetState returns null when the
 * torch is unlit, and ApplyState ignores anything that is not torch data. ResetState turns the
 * torch off silently, so a load either relights it or leaves it in the reset state.
 */
using UnityEngine;

public class TorchMicroSaveData : StateMicroSaveData
{
    public bool Flame;
}

public class Torch : InteractableObject
{
    [SerializeField] protected Transform m_GlowParent;
    [SerializeField] protected SoundType m_FlamesSound;
    [SerializeField] protected SoundType m_OnSound;
    [SerializeField] protected SoundType m_OffSound;

    private Transform m_SmokeParticles;
    protected bool m_Flaming = false;

    protected override void Init()
    {
        // A direct child found by name; it is left out of the emission toggling and played once
        // when the torch goes out.
        m_SmokeParticles = transform.Find("GoOutParticle");
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        ToggleTorch(!m_Flaming, false);
    }

    private void ToggleTorch(bool on, bool silent)
    {
        // This guard makes repeat calls with the same state do nothing, so ResetState on an unlit
        // torch plays no effects.
        if(m_Flaming != on)
        {
            m_Flaming = on;

            if (!silent)
                SoundManager.Instance.CreateAudio(on ? m_OnSound : m_OffSound, 0, false, transform);

            this.RunChilds<ParticleSystem>(p =>
            {
                if (p.transform != m_SmokeParticles)
                    p.EnableEmission(on);
            });

            // The glow scales from its current size to one or zero over half a second with
            // ease-in.
            TweenLocalScale.Begin(m_GlowParent.gameObject, 0.5f, m_GlowParent.transform.localScale, on ? Vector3.one : Vector3.zero, 0, UITweener.Method.EaseIn);

            if (!on && m_SmokeParticles != null)
            {
                m_SmokeParticles.GetComponent<ParticleSystem>().Play();
            }
        }
    }

    public override StateMicroSaveData GetState()
    {
        if (m_Flaming)
        {
            var data = new TorchMicroSaveData();
            data.Flame = m_Flaming;
            return data;
        }
        // An unlit torch saves nothing.
        return null;
    }
    public override void ResetState()
    {
        ToggleTorch(false, true);
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        if (!(data is TorchMicroSaveData))
            return;

        TorchMicroSaveData trueData = (TorchMicroSaveData)data;
        ToggleTorch(trueData.Flame, true);
    }
}
