/*
 * Extends the standard behaviour with a Verlet drag model on InputDown and passes it this
 * component's origin and maximum camera distance.
 */
using UnityEngine;

public class VerletDynamicBehaviourModel : StandardStaticBehaviourModel
{
    [SerializeField]
    protected Transform m_Origin;
    [SerializeField]
    protected float m_Distance;

    protected override void Init()
    {
        base.Init();
        Add("InputDown", typeof(VerletDraggingPlacementModel), new VerletDraggingPlacementModelParams(m_Origin, m_Distance));
    }
}
