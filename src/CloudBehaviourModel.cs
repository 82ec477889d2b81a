/*
 * Registers StandardDraggingPlacementModel for InputDown and StandardZigZagPlacementModel for
 * PostDrag, the default key of CreatePlacementModel.
 */
using UnityEngine;

public class CloudBehaviourModel : BehaviourModelBase
{
    

    public CloudBehaviourModel() : base()
    {
        
        Add("InputDown", typeof(StandardDraggingPlacementModel), null);
        Add("PostDrag", typeof(StandardZigZagPlacementModel), null);
    }

}
