/*
 * Snapper whose flying flag is mirrored into the animator's IsFlying bool.
 */
using UnityEngine;

public class FejaS : Snapper
{
    bool m_IsFlying;

    void OnEnable()
    {
        // Reapplies the stored flag when re-enabled, so the animator parameter matches it.
        SetFlying(m_IsFlying);
    }

    public void SetFlying(bool value)
    {
        m_IsFlying = value;
        m_Animator.SetBool("IsFlying", value);
    }

    Animator m_Animator { get { return Get<Animator>(1); } }

    public override void InitComponents()
    {
        base.InitComponents();
        m_Components.Add(1, GetComponent<Animator>());
    }
}
