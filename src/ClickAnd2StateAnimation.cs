/*
 * On each state change, plays the two-state animation, registers OnFinish as its end callback and,
 * unless silent, plays the on or off sound. OnFinish is an empty hook for subclasses.
 */
using UnityEngine;

public class ClickAnd2StateAnimation: Simple2StateObjectWithActionDown
{
    [SerializeField]
    protected OptiTwoStateAnimationController m_Animation;
    [SerializeField]
    protected SoundType m_OnSound;
    [SerializeField]
    protected SoundType m_OffSound;

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);

        m_Animation?.Play(on, silent);
        m_Animation?.SetAnimationEndMethod(OnFinish);

        // No sound plays if either sound is "P_Null", even when the other one is set.
        if(m_OnSound.m_SoundEnum != "P_Null" && m_OffSound.m_SoundEnum != "P_Null" && !silent)
        SoundManager.Instance.CreateAudio(on ? m_OnSound : m_OffSound, 0, false, transform, true);
    }

    protected virtual void OnFinish(bool on)
    {

    }
}
