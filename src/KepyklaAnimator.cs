/*
 * Sets animator triggers by name, resetting the previously set trigger first, and keeps controller
 * state when disabled. With fast set, it advances the animator ten seconds at once.
 */
using UnityEngine;

public class KepyklaAnimator : InteractableObject
{
    [SerializeField]
    protected Animator m_Animator;

    protected string m_PrevTrigger = string.Empty;

    protected override void Init() {
        base.Init();
        m_Animator.keepAnimatorControllerStateOnDisable = true;
    }

    public void Set(string t, bool fast = false) {
        if (m_PrevTrigger != string.Empty) {
            m_Animator.ResetTrigger(m_PrevTrigger);
        }

        m_Animator.SetTrigger(t);
        m_PrevTrigger = t;

        if (fast) {
            m_Animator.Update(10f);
        }
    }
}
