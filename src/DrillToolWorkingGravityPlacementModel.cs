/*
 * Lands the drill together with its character under gravity, then switches to "DrillIdle". While
 * this model is active the character plays "GroundDrill" and its local z is kept at zero.
 */
using UnityEngine;

public class DrillToolWorkingGravityPlacementModel : StandardGravityPlacementModel
{
    public override void Construct()
    {
        Vector3 nest = m_Parent.GetComponent<ObjectBottom>().GetOffset();
        var drillPars = (DrillBehaviourModel)m_Parent;
        // The bottom offset is set to the negated drill displacement for the base fall only, and
        // the saved offset is restored after base.Construct.
        m_Parent.GetComponent<ObjectBottom>().SetOffset(-drillPars.GetDisplacement());

        base.Construct();

        TweenAdaptive
            .Begin(this.GetTransform())
            .LocalRotation(Vector3.zero, .15f)
            .Go();

        if (drillPars == null)
        {
            Debug.Log("parent is null");
        }
        if (drillPars.GetCharacter() == null)
        {
            Debug.Log("parent ch is null");
        }

        // GetCharacter must return non-null here, because its result is called on directly.
        drillPars.GetCharacter().Run<CharacterAnimator>(a =>
        {
            a.SetMainAnimation("GroundDrill");
        });

        m_Parent.GetComponent<ObjectBottom>().SetOffset(nest);

        SetProcessing(true);
    }

    /// <summary>
    /// Goes straight to AllTweensFinished instead of the base fall-end handling.
    /// </summary>
    protected override void FallFinished()
    {
        this.AllTweensFinished();
    }

    protected override void Finalization()
    {
        base.Finalization();

        m_Parent.CreatePlacementModel("DrillIdle", string.Empty);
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

        SetProcessing(false);
    }
}
