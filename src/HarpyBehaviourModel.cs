/*
 * Chooses the harpy's post-drag and ground idle models by whether flying is on, with a separate
 * Fly and Idle variant registered for each.
 */
using UnityEngine;

public class HarpyBehaviourModel : CharacterBehaviourModel
{
    public HarpyBehaviourModel()
    {
        this.Add("InputDown", typeof(HarpyCharacterDraggingPlacementModel));
        this.Add("PostDragIdle", typeof(HarpyGravityPlacementModel));
        this.Add("PostDragFly", typeof(HarpyPostDragPlacementModel));
        this.Add("IdleGroundIdle", typeof(HarpyGroundIdleStandingPlacementModel));
        this.Add("IdleGroundFly", typeof(HarpyIdleStandingPlacementModel));
    }

    public override PlacementModelBase CreatePlacementModel(string type, string session, PlacementModelBaseParams parameters = null)
    {
        // Fly stays false when there is no decision component or no FlyDecisionType, so the Idle
        // variants are used. For example, "PostDrag" with flying on becomes "PostDragFly", and
        // other types pass through unchanged.
        bool fly = false;

        this.Run<BehaviourDecisionBase>((d =>
        {
            var flyD = d.Get<FlyDecisionType>();
            if (flyD != null)
            {
                fly = flyD.IsOn();
            }
        }));

        if (type == "PostDrag")
        {
            type = fly ? "PostDragFly" : "PostDragIdle";
        }

        if (type == "IdleGround")
        {
            type = fly ? "IdleGroundFly" : "IdleGroundIdle";
        }

        return base.CreatePlacementModel(type, session, parameters);
    }
}
