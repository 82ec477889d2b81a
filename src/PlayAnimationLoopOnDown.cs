using UnityEngine;

/// <summary>
/// Plays the animation while the object is pressed. On release, after load and on reset, it rewinds
/// the clip named m_AnimName to its start.
/// </summary>
public class PlayAnimationLoopOnDown : InteractableObject
{
    [SerializeField]
    protected Animation m_AnimationToPlay;
    [SerializeField] protected string m_AnimName;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_AnimationToPlay.Play();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        StopAnimPlay();
    }
    private void StopAnimPlay() {
        // Setting the time to 0 and sampling applies the first frame's pose before stopping, so
        // the object is left at rest and not frozen mid-loop. m_AnimName must name a clip of this
        // Animation.
        m_AnimationToPlay[m_AnimName].normalizedTime = 0;
        m_AnimationToPlay.Sample();
        m_AnimationToPlay.Stop();
    }
    public override void PostLoad() {
        base.PostLoad();
        StopAnimPlay();
    }
    public override void ResetState() {
        base.ResetState();
        StopAnimPlay();
    }
}
