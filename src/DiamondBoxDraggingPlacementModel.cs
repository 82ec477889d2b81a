/// <summary>
/// When a drag starts, this looks up the object registered under the parent model's key; if it is
/// an UnderBoxHiderCharacterSnapperHolder, it calls SetStand(true, false) on it, which requires the
/// parent to be a DiamondBoxBehaviourModel.
/// </summary>
public class DiamondBoxDraggingPlacementModel : StandardDraggingPlacementModel
{
	public override void Construct()
	{
		base.Construct();
		object objectByKey = RegisterManager.Instance.GetComponent<SpecificKeyRegistrator>().GetObjectByKey(((DiamondBoxBehaviourModel)m_Parent).GetKey());
		if (objectByKey is UnderBoxHiderCharacterSnapperHolder)
		{
			((UnderBoxHiderCharacterSnapperHolder)objectByKey).SetStand(true, false);
		}
	}
}
