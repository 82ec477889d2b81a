/*
 * After a drop, a parrot far from its placement target is tweened there while playing a flying
 * clip. It switches to Idle when it comes within 0.9 units or when placement finishes. A parrot
 * already in range skips the flight.
 */
using DG.Tweening;
using UnityEngine;

public class PapugaGravityPlacementModel : StandardGravityPlacementModel
{
    protected float m_Time;

    /// <summary>
    /// Set to true once Idle has been triggered by coming in range, or from the start if no flight
    /// was needed. FixedUpdate then stops checking.
    /// </summary>
    protected bool m_FinalizedAnimation;

    public override void Construct()
    {
        base.Construct();

        if (!InRange())
        {
            var dynamicPosition = m_Parent.GetComponent<DynamicPosition>();


            // The tween time grows with distance. A distance of 3 gives 3/2 + 0.15 = 1.65 seconds.
            m_Time = Vector2.Distance(GetTransform().position, m_Position) / 2 + 0.15F;

            TweenAdaptive.Begin(GetTransform()).Position(m_Position, m_Time, dynamicPosition).Go();

            this.Run<PrimitiveCharacterAnimator>((a) =>
            {
                a.SetMainAnimation("Skrydis");
            });
        }
        else
        {
            m_FinalizedAnimation = true;
        }
    }

    public override void FixedUpdate()
    {
        // Checked every physics step, so Idle starts as the parrot passes within 0.9 units, before
        // the tween ends.
        if (!m_FinalizedAnimation && InRange())
        {
            m_FinalizedAnimation = true;

            this.Run<PrimitiveCharacterAnimator>((a) =>
            {
                a.SetMainAnimation("Idle");
            });
        }

        base.FixedUpdate();
    }

    protected override void Finalization()
    {
        base.Finalization();

        this.Run<PrimitiveCharacterAnimator>((a) =>
        {
            a.SetMainAnimation("Idle");
        });
    }

    protected bool InRange()
    {
        // The threshold is 0.9 units, in the XY plane only.
        return Vector2.Distance(GetTransform().position, m_Position) < 0.9F;
    }
}
