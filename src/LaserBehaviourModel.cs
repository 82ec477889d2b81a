/*
 * Behaviour model for the laser that installs LaserDragPlacementModel on an InputDown event.
 */
using UnityEngine;

public class LaserBehaviourModel : StandardStaticBehaviourModel
{
    [SerializeField]
    protected Transform m_DragCenter;

    public LaserBehaviourModel()
    {
        Add("InputDown", typeof(LaserDragPlacementModel), null);
    }
}
