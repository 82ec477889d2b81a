/*
 * Launches what a catapult holds once per visit to an animator state. After 20% of the state has
 * played, each non-null projectile snapped in the SnapperHolder under the animator is made
 * ballistic and released. A flag latches the launch until the state exits.
 */
using UnityEngine;

public class CatapultFireStateBehavior : StateMachineBehaviour
{
    bool m_StopProcessing;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime counts loops, so 0.2 is one fifth of the first pass. The flag stops later
        // frames from launching again.
        if (stateInfo.normalizedTime >= 0.2f && !m_StopProcessing)
        {
            m_StopProcessing = true;
            AnalyticsManager.Instance.SingleTimeObject("Catapult_use");
            SnapperHolder holder = animator.GetComponentInChildren<SnapperHolder>();
            try
            {
                // Walks from the last index down, so lower indices stay valid if Release shortens
                // the list.
                for (int i = holder.GetSnappedSnappers().Count - 1; i >= 0; i--)
                {
                    if (holder.GetSnappedSnappers()[i] != null)
                    {
                        Snapper projectile = holder.GetSnappedSnappers()[i];
                        BlazingStone stone = projectile.GetComponent<BlazingStone>();
                        stone.SetBallistic();
                        holder.Release(projectile);
                    }
                }
            }
            catch (System.NullReferenceException)
            {
                // A missing holder or BlazingStone ends the loop here. The flag is already set, so
                // nothing is retried until the state is entered again.
                Debug.LogWarning("NullRefException - Catapult accessing child Projectile, returned null.");
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        m_StopProcessing = false;
    }
}
