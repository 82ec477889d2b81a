/*
 * Behaviour model for a ship that maps InputDown to dragging and also offers SailOut and SailIn
 * placement models. It records the initial position at Init, and that position is the reference
 * point for every ship model. Inertia is written by whichever model is moving and read by the next
 * one when it starts.
 */
using UnityEngine;

public class ShipDynamicBehaviourModel : StandardStaticBehaviourModel
{
    public ShipDynamicBehaviourModel()
    {
        Add("InputDown", typeof(ShipDragPlacementModel));
        Add("SailOut", typeof(ShipSailOutPlacementModel));
        Add("SailIn", typeof(ShipSailInPlacementModel));
    }

    [SerializeField] protected bool m_RightDirection;
    [SerializeField] protected float m_OutDistance;
    protected float m_Inertion;
    protected Vector3 m_InitialPosition;

    protected override void Init()
    {
        base.Init();
        m_InitialPosition = transform.position;
    }

    public Vector3 GetInitialPosition()
    {
        return m_InitialPosition;
    }

    public void SetInertion(float i)
    {
        m_Inertion = i;
    }

    public float GetInertion()
    {
        return m_Inertion;
    }

    public bool IsRightDirection()
    {
        return m_RightDirection;
    }

    public float GetOutDistance()
    {
        return m_OutDistance;
    }
}
