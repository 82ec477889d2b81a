/*
 * Turns the generic PostDrag and IdleGround placement requests into fly or ground variants
 * depending on the fly decision, and passes every other type through unchanged.
 */
using UnityEngine;

public class DragonBehaviourModel : CharacterBehaviourModel
{
	public DragonBehaviourModel()
	{
		Add("PostDragIdle", typeof(DragonGravityPlacementModel));
		Add("PostDragFly", typeof(DragonPostDragPlacementModel));
		Add("IdleGroundIdle", typeof(DragonGroundIdleStandingPlacementModel));
		Add("IdleGroundFly", typeof(DragonIdleStandingPlacementModel));
	}

	public override PlacementModelBase CreatePlacementModel(string type, string session, PlacementModelBaseParams parameters = null)
	{
		// The flag stays false when no FlyDecisionType is found, which selects the ground
		// variants.
		bool fly = false;
		Run(delegate(BehaviourDecisionBase d)
		{
			FlyDecisionType flyDecisionType = d.Get<FlyDecisionType>();
			if (flyDecisionType != null)
			{
				fly = flyDecisionType.IsOn();
			}
		});
		if (type == "PostDrag")
		{
			// For example, PostDrag with fly on becomes PostDragFly, which creates a
			// DragonPostDragPlacementModel.
			type = (fly ? "PostDragFly" : "PostDragIdle");
		}
		if (type == "IdleGround")
		{
			type = (fly ? "IdleGroundFly" : "IdleGroundIdle");
		}
		return base.CreatePlacementModel(type, session, parameters);
	}
}
