/*
 * A trampoline that bounces a snapped character with a separate Animation instead of the
 * character's own animation. Snapping recenters, rewinds and plays the character clip; release and
 * reset stop, rewind and recenter it. Each animation key frame passed to this holder also plays
 * the net animation.
 */
using UnityEngine;

public class TrampolineNonAnimating : SnapperHolderCharacter
{
    [SerializeField] protected Animation m_CharacterAnimation;
    [SerializeField] protected Animation m_NetAnimation;
    
    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);
        // Recentered before rewinding, so each bounce starts from the holder's origin.
        m_CharacterAnimation.transform.localPosition = Vector3.zero;
        m_CharacterAnimation.Rewind();
        m_CharacterAnimation.Play();
    }
    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        // Stopping and rewinding before recentering leaves the animated transform in its start
        // pose for the next snap.
        m_CharacterAnimation.Stop();
        m_CharacterAnimation.Rewind();
        m_CharacterAnimation.transform.localPosition = Vector3.zero;
    }
    public void PlayAnimation()
    {
        m_NetAnimation.Play();
    }
    public override void AnimationKeyFrame(string key)
    {
        base.AnimationKeyFrame(key);
        PlayAnimation();
    }
    public override void ResetState()
    {
        base.ResetState();
        m_CharacterAnimation.transform.localPosition = Vector3.zero;
        m_CharacterAnimation.Rewind();
        m_CharacterAnimation.Stop();
    }
}
