/*
 * Keeps the chosen eye state and sends it to the eyes animator as its integer EyesState parameter.
 * The state is sent on each set and again each time the object is enabled.
 */
using UnityEngine;

public class CharacterEyes : AdvancedMonoBehaviour
{
    [SerializeField] protected Animator m_EyesAnimator;
    protected CharacterEyesState m_State = CharacterEyesState.Auto;

    protected virtual void OnEnable()
    {
        ApplyAnimationState();
    }

    public void SetAnimationState(CharacterEyesState state)
    {
        m_State = state;
        ApplyAnimationState();
    }

    protected void ApplyAnimationState()
    {
        if (m_EyesAnimator != null)
            m_EyesAnimator.SetInteger("EyesState", (int)m_State);
    }
}
