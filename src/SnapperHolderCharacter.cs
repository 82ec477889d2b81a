/*
 * Holder for characters only. On snap it records the character and turns on its particle emitters;
 * on release it turns them off and forgets the character. PlayEffects adds a delayed facial
 * expression.
 */
using UnityEngine;

public class SnapperHolderCharacter : SnapperHolder
{
    [SerializeField] protected ExpressionType m_Emotion;
    /// <summary>
    /// Set in SnapSilent and cleared in Release. PlayEmotion does nothing while it is null.
    /// </summary>
    protected CharacterBase m_SnappedCharacter;

    [SerializeField] protected ParticleSystem[] m_SnapParticles;

    public override bool CanSnap(Snapper snapper)
    {
        return base.CanSnap(snapper) && snapper.GetParentObject().GetComponent<CharacterBase>() != null;
    }

    protected override void SnapSilent(Snapper snapper)
    {
        m_SnappedCharacter = snapper.GetParentObject().GetComponent<CharacterBase>();
        foreach (var p in m_SnapParticles)
        {
            p.EnableEmission(true);
        }
        base.SnapSilent(snapper);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        foreach (var p in m_SnapParticles)
        {
            p.EnableEmission(false);
        }
        m_SnappedCharacter = null;
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);
        PlayEmotion();
    }

    public virtual void PlayEmotion()
    {
        // Default counts as no emotion; any other expression plays with a 0.3 delay.
        if (m_Emotion != ExpressionType.Default && m_SnappedCharacter!=null)
            m_SnappedCharacter.Run<CharacterEmotions>((CharacterEmotions c) => c.PlayExpressionDelayed(m_Emotion, .3f, false, false));
    }

    public override void ResetState()
    {
        base.ResetState();
        foreach (var p in m_SnapParticles)
        {
            p.EnableEmission(false);
        }
    }

    public override void PostLoad()
    {
        // Emitters go off before base.PostLoad, whose SnapSilent call turns them back on only when
        // a slot is occupied.
        foreach (var p in m_SnapParticles)
        {
            p.EnableEmission(false);
        }
        base.PostLoad();
    }
}
