/*
 * Draggable ghost character. It adds ghost emotions and a CharacterDragging helper, logs an
 * analytics event on grab, runs drag processing every held frame, and zeros the horizontal drag
 * parameter on release. Its wet effect uses a larger emitter area than the fairy's.
 */
using UnityEngine;

public class CharacterBaseGhost : CharacterBase
{
    CharacterDragging m_Dragging;

    public override void Start()
    {
        m_Emotions = new CharacterEmotionsGhost(this);
        // Both helpers are created before base.Start, so they exist when the base start-up runs.
        m_Dragging = new CharacterDragging(this);
        base.Start();
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        AnalyticsManager.Instance.SingleTimeObject("Ghost_released");
        base.ActionDown(mousePosition, index);
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        // Runs after the base hold handling, once per frame while the pointer stays down.
        m_Dragging.ProcessDragging();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        // Resets the drag blend value so the animator is not left holding the last drag power.
        m_Animator.SetFloat("DragPowerHorizontal", 0);
    }

    protected override void CreateWetnessEffect()
    {
        m_WetEffect = ParticleManager.CreateEffect(ParticleType.WetParticle, new Vector3(-0.015f, 0.3f, -0.01f), Vector3.one, transform);
        ParticleSystem.ShapeModule shape = m_WetEffect.GetComponent<ParticleSystem>().shape;
        ParticleSystem.MainModule main = m_WetEffect.GetComponent<ParticleSystem>().main;
        ParticleSystem.EmissionModule emission = m_WetEffect.GetComponent<ParticleSystem>().emission;
        // An emitter area 0.8 by 1, wider and taller than the fairy's flat 0.35 strip.
        shape.scale = new Vector3(0.8f, 1, 0.01f);
        main.startLifetime = 1.3f;
        emission.rate = new ParticleSystem.MinMaxCurve(3);
    }

    public override void InitComponents()
    {
        base.InitComponents();
        // Key 1 is set by indexer to the first Animator on this object or its children, replacing
        // whatever the base stored there.
        m_Components[1] = GetComponentInChildren<Animator>();
    }

}
