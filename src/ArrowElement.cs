/*
 * An interactable arrow shows one of several child visuals, chosen by its element, and saves that
 * element as micro state. Changing the element activates only the matching visual, optionally with
 * a particle effect and a sound. Loading and post-load reapply the element silently.
 */
using UnityEngine;

public class ArrowMicroSaveData : StateMicroSaveData
{
    public ArrowElementType m_Element;
}

public class ArrowElement : InteractableObject
{
    [SerializeField] protected GameObject[] m_ArrowVisuals;
    [SerializeField] protected ArrowElementType m_CurrentElement;

    public void ChangeArrowVisual(ArrowElementType type, bool useFX)
    {
        m_CurrentElement = type;
        for (int i = 0; i < m_ArrowVisuals.Length; i++)
        {
            // The visual index must match the enum's integer value; for example, element 2
            // activates m_ArrowVisuals[2] and hides every other visual.
            m_ArrowVisuals[i].SetActive(i == (int)m_CurrentElement);
        }
        if (useFX)
        {
            ParticleManager.CreateEffect(ParticleType.MNT_ArrowChange, new Vector3(0, 0, 0.01f), transform, 2f);
            SoundManager.Instance.CreateAudio(CastleSounds.MagicDust, 0, false, transform);
        }
    }

    public override StateMicroSaveData GetState()
    {
        return new ArrowMicroSaveData { m_Element = m_CurrentElement };
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // The cast throws if the saved data is not ArrowMicroSaveData.
        ArrowMicroSaveData trueData = (ArrowMicroSaveData)data;
        m_CurrentElement = trueData.m_Element;
        ChangeArrowVisual(m_CurrentElement, false);
    }

    public override void PostLoad()
    {
        base.PostLoad();
        ChangeArrowVisual(m_CurrentElement, false);
    }
}
