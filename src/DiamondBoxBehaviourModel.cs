/*
 * A behaviour model that maps InputDown to the diamond-box dragging placement model and exposes a
 * serialized key for that model to look up.
 */
using UnityEngine;

public class DiamondBoxBehaviourModel : StandardDynamicBehaviourModel
{
	[SerializeField]
	protected string m_ObjectKey;

	public DiamondBoxBehaviourModel()
	{
		Add("InputDown", typeof(DiamondBoxDraggingPlacementModel));
	}

	public string GetKey()
	{
		return m_ObjectKey;
	}
}
