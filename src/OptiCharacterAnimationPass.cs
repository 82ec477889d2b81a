/*
 * Passes Unity's became-visible and became-invisible callbacks for this renderer to the linked
 * animator's visibility flag.
 */
using UnityEngine;

public class OptiCharacterAnimationPass : MonoBehaviour
{
    [SerializeField] public OptiCharacterAnimator m_Animator;

    protected void OnBecameVisible()
    {
        m_Animator.EnableByVusuality(true);

    }

    protected void OnBecameInvisible()
    {
        m_Animator.EnableByVusuality(false);

    }
}
