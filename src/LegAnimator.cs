/*
 * Cross-fades the legs to whatever animation name is requested over 0.4 seconds, without
 * filtering.
 */
using UnityEngine;

public class LegAnimator : InteractableObject
{
    [SerializeField] protected Animation m_Animation;

    public virtual void SetMainAnimation(string animation)
    {
        m_Animation.CrossFade(animation, 0.4f);
    }
}
