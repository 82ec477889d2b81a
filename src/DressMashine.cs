/*
 * A loom that accepts only yarn and turns it into a piece of clothing. Snapping yarn first repacks
 * and releases any dress already sitting at the output point, then hides the yarn's stick.
 * PlayEffects spawns the yarn's dress at the output point with its physics off and its sprites
 * drawn only outside the mask, then starts the weaving animation. When that animation ends,
 * FinalizeYarn destroys the yarn, turns the dress's physics back on and removes its masking.
 * FinalizeYarn also runs on save, load and enable, so a weave that was cut short always finishes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DressMashine : SnapperHolder
{
    [SerializeField]
    protected ObjectInstanceCreatorNoClick m_InstanceCreator;
    [SerializeField]
    protected Transform m_ClothesPosition;

    [SerializeField]
    protected OptiTwoStateAnimationController m_Animator;

    [SerializeField]
    protected LineRenderer m_LineRenderer;

    [SerializeField]
    protected Transform[] m_ParticlePositions;

    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        // A snapper qualifies only if it carries a Yarn component.
        return snapper.GetComponent<Yarn>() != null;
    }

    public override void Snap(Snapper snapper)
    {
        // A finished dress left over from an earlier weave is packed and released before the new
        // yarn takes its place.
        if (GetResultObject() != null)
        {
            GetResultObject().GetComponent<Clothes>().EnablePackedObject(true);
            ForcedRelease(GetResultObject().GetComponent<Snapper>());
        }

        m_Animator.Play(false, true);

        foreach (var t in m_SnapTransforms)
        {
            t.localScale = Vector3.one;
        }

        snapper.GetComponent<Yarn>().ShowStick(false);

        // Both yarn hint keys are finalized once any yarn has been snapped.
        HintsManager.Instance.FinalizeKey("YarnDynamic");
        HintsManager.Instance.FinalizeKey("YarnStatic");

        base.Snap(snapper);
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);

        SoundManager.Instance.CreateAudio(MountainSounds.Floor3.Loom, 0, false, transform);

        m_Animator.Play(true, false);
        // AnimationFinalized is registered as the end callback, and it is what completes the
        // weave.
        m_Animator.SetAnimationEndMethod(AnimationFinalized);

        var yarn = snapper.GetComponent<Yarn>();

        yarn.RunChilds<PhysicsBody>(b =>
        {
            // The physics lock is keyed by this instance's hash code string. FinalizeYarn uses the
            // same key to release it.
            b.EnableBy(false, GetHashCode().ToString());
        });

        m_LineRenderer.startColor = yarn.GetColor();
        m_LineRenderer.endColor = yarn.GetColor();

        // The creator is limited to this yarn's dress prefab, so CreateObject spawns exactly that
        // dress.
        m_InstanceCreator.SetPossibleObjects(new List<GameObject>() { yarn.GetDress() });
        var clothes = m_InstanceCreator.CreateObject().GetComponent<Clothes>();
        clothes.EnablePackedObject(false);

        clothes.transform.SetParent(m_ClothesPosition);
        clothes.transform.localPosition = Vector3.zero;

        clothes.RunChilds<PhysicsBody>(b =>
        {
            b.EnableBy(false, GetHashCode().ToString());
        });

        StaticRunChilds<SpriteRenderer>(clothes.transform, x =>
        {
            // VisibleOutsideMask keeps the new dress hidden wherever the loom's mask covers it
            // while it is being woven.
            x.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
        }, false);
    }

    protected void AnimationFinalized(bool o)
    {
        FinalizeYarn();
        
        SoundManager.Instance.CreateAudio(CastleSounds.MagicDust, 0, false, transform);
        for (int i = 0; i < m_ParticlePositions.Length; i++)
        {
            ParticleManager.CreateEffect(ParticleType.MagicDust, m_ParticlePositions[i].position, 2);
        }
    }

    private void FinalizeYarn()
    {
        // The yarn is destroyed here. If nothing is snapped, only the dress-side steps run.
        var snapped = GetAnySnappedSnapper();
        if (snapped != null)
        {
            Destroy(snapped.gameObject);
        }

        var dress = GetResultObject();
        if (dress != null)
        {
            dress.RunChilds<PhysicsBody>(b =>
            {
                b.EnableBy(true, GetHashCode().ToString());
            });
            StaticRunChilds<SpriteRenderer>(dress.transform, x =>
            {
                x.maskInteraction = SpriteMaskInteraction.None;
            }, false);
            dress.GetComponent<Clothes>().EnablePackedObject(false);
        }

        m_Animator.Play(true, true);

        // Clears the one-shot sounds attached to the loom, such as the loom sound started in
        // PlayEffects.
        SoundManager.Instance.DestroyEveryNotLoopedAudio(transform);
    }

    public DynamicObject GetResultObject()
    {
        // Returns the first DynamicObject under the output point, or null when no dress is there.
        return m_ClothesPosition.GetComponentInChildren<DynamicObject>();
    }

    public override void PreSave()
    {
        FinalizeYarn();
    }

    protected void OnEnable()
    {
        FinalizeYarn();
    }

    public override void PostLoad()
    {
        FinalizeYarn();
    }
}
