/*
 * Drives the baby bed's rocking animation. Grabbing the bed starts the dragging model, which stops
 * rocking and straightens the bed. After a drag, the gravity model lands the bed and then starts
 * rocking again.
 */
using UnityEngine;

public class BabyBedBehaviourModel : StandardDynamicBehaviourModel
{
    [SerializeField] protected Animation m_Animation;

    public BabyBedBehaviourModel()
    {
        this.Add("InputDown", typeof(BabyBedDraggingPlacementModel));
        this.Add("PostDrag", typeof(BabyBedRockingPlacementModel));
    }

    public void Drag()
    {
        m_Animation.Stop();

        TweenAdaptive
            .Begin(m_Animation.transform)
            .LocalRotation(Vector3.zero, 0.2f)
            .Go();
    }

    public void Rock()
    {
        // Any straightening tween still running is stopped first so it does not fight the
        // animation, and Stop before Play restarts rocking from its first frame.
        TweenAdaptive.Begin(m_Animation.transform).Stop();

        m_Animation.Stop();

        m_Animation.Play();
    }
}
