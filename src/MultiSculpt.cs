/*
 * Keeps a DynamicObject hidden and physics-blocked inside a group of Sculpt pieces, and frees it
 * once every piece is crushed. FreezeObject runs on Init and PostLoad. Each Sculpt calls CrushMade
 * when it breaks, and the call that finds all pieces crushed replaces this object with the freed
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiSculpt : InteractableObject
{
    [SerializeField]
    protected List<Sculpt> m_Sculpts;
    [SerializeField]
    protected DynamicObject m_ObjectInside;

    [SerializeField]
    protected DynamicHint m_Hint;

    protected override void Init()
    {
        base.Init();

        FreezeObject();
    }

    public void CrushMade()
    {
        m_Hint.Forget();

        // This counts as crushed only when every Sculpt reports IsCrushed; an empty list counts as
        // crushed.
        bool crushed = true;
        foreach (Sculpt sculpt in m_Sculpts)
            crushed = crushed && sculpt.IsCrushed();

        if (crushed)
        {
            m_ObjectInside.Enable();
            m_ObjectInside.Run<BehaviourModelBase>((c) => { c.CreatePlacementModel(); });
            // This uses the same key as FreezeObject, so it lifts exactly the block placed there.
            m_ObjectInside.RunChilds<PhysicsBody>((b) => { b.EnableBy(true, GetHashCode().ToString()); });

            // The shell is destroyed immediately; the achievement call after it only touches the
            // freed object.
            DestroyImmediate(gameObject);

            m_ObjectInside.RunChilds<AchievementMarker>((a) => { a.StartAchievement(AchievementType.CharacterCreation, 0.0f); });
        }
    }

    public void FreezeObject()
    {
        string id = m_ObjectInside.GetId();
        // An id ending in "inside" is truncated and regenerated before freezing.
        if (id.EndsWith("inside"))
        {
            id = RegistratorNamesAndIds.TruncateId(id);
            m_ObjectInside.SetId(RegistratorNamesAndIds.GenerateId(id));
        }

        m_ObjectInside.Disable();
        m_ObjectInside.RunChilds<PhysicsBody>((b) => { b.EnableBy(false, GetHashCode().ToString()); });
    }

    public override void PreLoad()
    {
        DestroyImmediate(gameObject);
    }

    public override void PostLoad()
    {
        FreezeObject();
    }
}
