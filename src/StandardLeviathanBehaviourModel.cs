/*
 * Standard dynamic model that swaps PostDrag to LeviathanPostDragPlacementModel in this instance's
 * own copy of the table.
 */
using UnityEngine;

public class StandardLeviathanBehaviourModel : StandardDynamicBehaviourModel
{
    public StandardLeviathanBehaviourModel() : base()
    {
        
        Add("PostDrag", typeof(LeviathanPostDragPlacementModel), null);

    }
}
