/*
 * Keeps the horse's on-saddle decision in step with whether something is snapped, which switches
 * its idle animation to Dancing. Release also restores a positive x scale on the released snapper,
 * and the effects add a delayed smile.
 */
using UnityEngine;

public class HorseSHA : SnapperHolderAnimation
{
    protected CharacterBase m_Horse;

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);

        m_Horse.Run<HorseBehaviourDecision>(d =>
        {
            d.Get<CharacterOnSedleType>().SetOn(true);
        });
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        m_Horse.Run<HorseBehaviourDecision>(d =>
        {
            d.Get<CharacterOnSedleType>().SetOn(true);
        });
    }

    protected override void Awake()
    {
        base.Awake();
        // Searches this object first and then its parents. Every snap and release goes through the
        // result.
        m_Horse = GetComponentInParent<CharacterBase>();
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        Vector3 scale = snapper.transform.localScale;
        snapper.transform.localScale = new Vector3(Mathf.Abs(scale.x), scale.y, scale.z);

        m_Horse.Run<HorseBehaviourDecision>(d =>
        {
            d.Get<CharacterOnSedleType>().SetOn(false);
        });
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        m_Horse.Run<CharacterEmotions>(c =>
        {
            c.PlayExpressionDelayed(ExpressionType.Smile, 0.3f);
        });
    }
}
