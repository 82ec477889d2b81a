using UnityEngine;

/// <summary>
/// Drill standing on the ground with a character on it: the character plays the drilling
/// animation, the drill's particles run and its model shakes until the model is left.
/// </summary>
public class DrillToolWorkingIdlePlacementModel : StandardIdlePlacementModel
{
    protected const float SHAKE = 0.02f;

    public override void Construct()
    {
        base.Construct();

        var drillPars = (DrillBehaviourModel)m_Parent;
        drillPars.GetCharacter()?.Run<CharacterAnimator>(a =>
        {
            a.SetMainAnimation("GroundDrill");
        });
        drillPars.GetParticles()?.EnableEmission(true);

        SetProcessing(true);
    }

    public override void Update()
    {
        var drillPars = (DrillBehaviourModel)m_Parent;
        drillPars.GetModelTransform().localPosition = new Vector3(Random.Range(-SHAKE, SHAKE), Random.Range(-SHAKE, SHAKE), 0f);
    }

    public override void LateUpdate()
    {
        var drillPars = (DrillBehaviourModel)m_Parent;
        if (drillPars.GetCharacter() != null)
        {
            drillPars.GetCharacter().transform.localPosition = drillPars.GetCharacter().transform.localPosition.SetZ(0);
        }
    }

    public override void Destruct()
    {
        base.Destruct();

        var drillPars = (DrillBehaviourModel)m_Parent;
        drillPars.GetModelTransform().localPosition = Vector3.zero;
        drillPars.GetParticles()?.EnableEmission(false);

        SetProcessing(false);
    }
}
