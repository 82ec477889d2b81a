/*
 * Handles a draggable clothing item whose head, neck and body pieces are worn by a horse. While
 * unworn it shows a packed form: pressing unpacks it and releasing packs it again. On a silent
 * snap or after a load while attached, it finds the horse's placement, reparents each piece onto
 * the matching bone, and tweens it there or sets it instantly after a load. Releasing returns the
 * pieces to the item at their initial positions. Most methods use the pieces that Init finds.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class HorseClothes : Snapper
{
    [SerializeField] protected Transform m_UnpackedColliedersTransform;
    
    Transform m_Head;
    Transform m_Neck;
    Transform m_Body;

    Vector3 m_InitHeadPosition;
    Vector3 m_InitNeckPosition;
    Vector3 m_InitBodyPosition;
    
    
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        EnablePackedObject(false);
        base.ActionDown(mousePosition, index);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        EnablePackedObject(true);
        base.ActionUp(mousePosition);
    }

    protected void EnablePackedObject(bool e)
    {
        // Packed hides the head and neck and disables the bodies under the unpacked collider root;
        // unpacked does the opposite. The request is tagged with this component's hash-code
        // string.
        m_Head.gameObject.SetActive(!e);
        m_Neck.gameObject.SetActive(!e);
        StaticRunChilds<PhysicsBody>(
            m_UnpackedColliedersTransform, b =>
            {
                b.EnableBy(!e, GetHashCode().ToString());
            }, false);
    }

    public override void OnSnapped(SnapperHolder sh, Transform parent)
    {
        base.OnSnapped(sh, parent);

        Horse cb = sh.GetComponent<Horse>();
        if (cb != null)
            cb.Run<CharacterEmotions>(e => { e.PlayExpression(ExpressionType.Wow, false, false);});
        
    }

    public override void OnSnappedSilent(SnapperHolder sh)
    {
        base.OnSnappedSilent(sh);
        ApplyClothes(sh, false);
        EnablePackedObject(false); 
    }
    
    protected void ApplyClothes(SnapperHolder sh, bool silent)
    {
        var mb = sh.GetParentObject();
        // Uses the same truncated id that Save writes under, so placements saved for this horse
        // are found here.
        string name = RegistratorNamesAndIds.TruncateId(mb.GetId());
        // Parameters() returns null when the data asset is not a DataHorseClothes, so the item
        // needs that asset type.
        var prm = Parameters().GetParameter(name);

        // An H child under the head bone is preferred, with the head bone itself as the fallback.
        Transform horsesHead = mb.transform.Find("Scaler/Model/Body/Neck/Head/H");
        if (horsesHead == null)
            horsesHead = mb.transform.Find("Scaler/Model/Body/Neck/Head");

        m_Head.SetParent(horsesHead);
        m_Neck.SetParent(mb.transform.Find("Scaler/Model/Body/Neck"));
        m_Body.SetParent(mb.transform.Find("Scaler/Model/Body"));

        ApplyTransform(m_Head.gameObject, prm.m_HeadTransform.m_Position, prm.m_HeadTransform.m_Rotation,
            prm.m_HeadTransform.m_Scale, 0.3f,true, silent);
        ApplyTransform(m_Body.gameObject, prm.m_BodyTransform.m_Position, prm.m_BodyTransform.m_Rotation,
            prm.m_BodyTransform.m_Scale, 0.3f,true, silent); 
        ApplyTransform(m_Neck.gameObject, prm.m_NeckTransform.m_Position, prm.m_NeckTransform.m_Rotation,
            prm.m_NeckTransform.m_Scale, 0.3f,true, silent);

    }

    public override void PostLoad()
    {
        base.PostLoad();
        if (m_SnapperHolderParent != null)
            ApplyClothes(m_SnapperHolderParent, true);
    }

    public override void OnReleased(SnapperHolder sh)
    {
        base.OnReleased(sh);
        ResetClothesWear();
    }

    protected void ResetClothesWear()
    {
        // Detaches the parent object and makes its x scale positive, so the item is neither left
        // following a parent nor mirrored.
        GetParentObject().transform.parent = null;
        var s = GetParentObject().transform.localScale;
        s.x = Mathf.Abs(s.x);
        GetParentObject().transform.localScale = s;
            
        m_Head.SetParent(transform);
        m_Neck.SetParent(transform);
        m_Body.SetParent(transform);
        // Rotation and scale return to identity. With snap set to false, each piece's world z also
        // jumps to its initial z before the tween starts.
        ApplyTransform(m_Head.gameObject, m_InitHeadPosition, Vector3.zero, Vector3.one, 0.3f,false, false);
        ApplyTransform(m_Body.gameObject, m_InitBodyPosition, Vector3.zero, Vector3.one, 0.3f,false, false);
        ApplyTransform(m_Neck.gameObject, m_InitNeckPosition, Vector3.zero, Vector3.one, 0.3f,false, false);
    }

    protected void ApplyTransform(GameObject go, Vector3 p, Vector3 r, Vector3 s, float t, bool snap, bool silent)
    {
        TweenAdaptive.Begin(go).Stop();

        if (silent)
        {
            go.transform.localPosition = p;
            go.transform.localEulerAngles = r;
            go.transform.localScale = s;

            return;
        }

        if (!snap)
        {
            go.transform.position = go.transform.position.SetZ(p.z);
        }

        // Position tweens with z held at its current value. The finish callback then sets the full
        // target, so z reaches p.z at the end.
        TweenAdaptive.Begin(go).LocalPosition(p.SetZ(go.transform.localPosition.z), t).LocalRotation(r, t).LocalScale(s, t, true).FinishMethod(
            delegate { go.transform.localPosition = p; }
        ).Go();
    }
    
    protected override void Init()
    {
        m_Head = transform.Find("Head");
        m_Neck = transform.Find("Neck");
        m_Body = transform.Find("Body");
        m_InitHeadPosition = m_Head.localPosition;
        m_InitNeckPosition = m_Neck.localPosition;
        m_InitBodyPosition = m_Body.localPosition;
        EnablePackedObject(true);
    }

    public override void ResetState()
    {
        base.ResetState();

        // The parent is captured before ResetClothesWear detaches it and restored afterwards, so a
        // reset keeps the item's place in the hierarchy.
        Transform t = GetParentObject().transform.parent;
        GetParentObject().transform.parent = null;
        ResetClothesWear();
        GetParentObject().transform.parent = t;
        EnablePackedObject(true);
    }

    public DataHorseClothes Parameters()
    {
        return GetConvertedParameters<DataHorseClothes>();
    }

    /// <summary>
    /// Editor button that records the pieces' current transforms as this horse's placement. The
    /// item must be snapped, because it reads the holder's parent object.
    /// </summary>
    [Button("Save for this character")]
    public void Save()
    {
        string name = RegistratorNamesAndIds.TruncateId(m_SnapperHolderParent.GetParentObject().GetId());
        GetConvertedParameters<DataHorseClothes>().Save(name, m_Head, m_Neck, m_Body);
    }
}
