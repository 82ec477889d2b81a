/*
 * Character holder that changes the held character's state. On snap it marks hands busy, sets the
 * eyes, can switch on the drink, eat and emote decisions, and can enable sleep Zzz. PlayEffects
 * hides the skirt and swaps a pair of scene objects, and Release undoes all of this. Because base
 * PostLoad only replays SnapSilent, the skirt and the object swap are reapplied in this class's
 * PostLoad.
 */
using UnityEngine;

public class SnapperHolderAnimation : SnapperHolderCharacter
{
    /// <summary>
    /// When false, CanSnap rejects any object that has a GiantCharacter component.
    /// </summary>
    [SerializeField] protected bool m_AcceptGinats = true;
    [SerializeField] protected CharacterEyesState m_Eyes;
    [SerializeField] protected bool m_SleepingZzz;
    [SerializeField] protected bool m_RightHandBusy;
    [SerializeField] protected bool m_LeftHandBusy;
    [SerializeField] protected bool m_SkirtHide;
    /// <summary>
    /// m_UnsnappedObject is shown while nothing is snapped, and this one while something is. Either
    /// may be null.
    /// </summary>
    [SerializeField] protected GameObject m_UnsnappedObject;
    [SerializeField] protected GameObject m_SnappedObject;
    [SerializeField] protected bool m_ForbidEatDrinkEmotions;

    [SerializeField] protected bool m_LooseLegWeight;


    protected override void Init()
    {
        base.Init();
        // Starts in the unsnapped look.
        SetSnappedObject(false);
    }

    public override bool CanSnap(Snapper snapper)
    {
        if (!m_AcceptGinats)
        {
            if (snapper.GetParentObject().GetComponent<GiantCharacter>() != null)
                return false;
        }
        return base.CanSnap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        ObjectBase obj = snapper.GetParentObject();

        BehaviourDecisionBase d = obj.GetComponent<BehaviourDecisionBase>();
        if (d != null)
        {
            // Each decision type is optional; a missing one is skipped by the null-conditional
            // call.
            d.Get<LeftHandDecisionType>()?.SetOn(m_LeftHandBusy);
            d.Get<RightHandDecisionType>()?.SetOn(m_RightHandBusy);
        }
        
        obj.Run<CharacterEyes>((CharacterEyes e) => e.SetAnimationState(m_Eyes));

        if (m_ForbidEatDrinkEmotions && d != null)
        {
            // These are switched on while snapped and back off in Release, and only when
            // m_ForbidEatDrinkEmotions is set.
            d.Get<DrinkDecisionType>()?.SetOn(true);
            d.Get<EatDecisionType>()?.SetOn(true);
            d.Get<EmoteDecisionType>()?.SetOn(true);
        }

        if (m_SleepingZzz)
            snapper.RunChilds<CharacterZzz, ObjectBase>((CharacterZzz z) => z.Enable(true, false));
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);

        if (m_SkirtHide)
        {
            SetSkirt(false, snapper);
        }

        SetSnappedObject(true);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        ObjectBase obj = snapper.GetParentObject();

        BehaviourDecisionBase d = obj.GetComponent<BehaviourDecisionBase>();
        if (d != null)
        {
            // Hands are cleared whatever the busy flags were, and the eyes go back to Auto rather
            // than to any stored earlier state.
            d.Get<LeftHandDecisionType>()?.SetOn(false);
            d.Get<RightHandDecisionType>()?.SetOn(false);
        }

        obj.Run<CharacterEyes>((CharacterEyes e) => e.SetAnimationState(CharacterEyesState.Auto));

        obj.Run<CharacterEmotions>((CharacterEmotions c) => c.PlayExpressionDelayed(ExpressionType.Default, 0f, false, true));

        if (m_SkirtHide)
        {
            SetSkirt(true, snapper);
        }

        SetSnappedObject(false);
        if (m_ForbidEatDrinkEmotions && d != null)
        {
            d.Get<DrinkDecisionType>()?.SetOn(false);
            d.Get<EatDecisionType>()?.SetOn(false);
            d.Get<EmoteDecisionType>()?.SetOn(false);
        }
        if (m_SleepingZzz)
            snapper.RunChilds<CharacterZzz, ObjectBase>((CharacterZzz z) => z.Enable(false, false));
    }

    protected void SetSkirt(bool e, Snapper snapper)
    {
        snapper.GetParentObject().Run<CharacterScelet>((CharacterScelet s) =>
            {
                // Toggles the skirt object, and with the key "skirt" toggles the StaticInteraction
                // physics bodies that RunChilds visits.
                if (s.m_Skirt != null) s.m_Skirt.gameObject.SetActive(e);
            });

        snapper.GetParentObject().RunChilds<PhysicsBody>((PhysicsBody b) =>
            {
                if (b.GetBodyType() == PhysicsBodyType.StaticInteraction) b.EnableBy(e, "skirt");
            });
    }


    public virtual string GetStateName()
    {
        // A null or empty state list falls back to "Idle"; otherwise only the first entry is used.
        if (Parameters().m_StateName == null || Parameters().m_StateName.Length < 1)
            return "Idle";
        return Parameters().m_StateName[0];
    }

    public DataSnapperHolderAnimation Parameters()
    {
        return this.GetConvertedParameters<DataSnapperHolderAnimation>();
    }


    public override void PostLoad()
    {
        base.PostLoad();

        // Skirt hiding happens in PlayEffects, which loading does not replay, so it is reapplied
        // here for each occupied slot.
        if (m_SkirtHide)
        {
            foreach (var snapper in GetSnappedSnappers())
            {
                if (snapper != null)
                    SetSkirt(false, snapper);
            }
        }

        // Restores the object swap based on whether any slot holds a snapper.
        SetSnappedObject(GetAnySnappedSnapper() != null);

    }

    protected void SetSnappedObject(bool s)
    {
        if (m_UnsnappedObject != null)
            m_UnsnappedObject.SetActive(!s);
        if (m_SnappedObject != null)
            m_SnappedObject.SetActive(s);
    }

    public override void ResetState()
    {
        base.ResetState();
        // A reset returns to the unsnapped look.
        SetSnappedObject(false);
    }

    public bool IsLooseWeight()
    {
        return m_LooseLegWeight;
    }
}
