/*
 * Maps InputDown to SelectorDraggingPlacementModel.
 */
using UnityEngine;

public class SelectorBehaviourModel : BehaviourModelBase
{
	public SelectorBehaviourModel()
	{
		this.Add("InputDown", typeof(SelectorDraggingPlacementModel));
	}
}
