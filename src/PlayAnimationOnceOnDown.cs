using UnityEngine;

/// <summary>
/// Starts the default animation on a press only if it is not already playing, so repeated taps
/// never restart it halfway through.
/// </summary>
public class PlayAnimationOnceOnDown : InteractableObject
{
    [SerializeField]
    protected Animation m_AnimationToPlay;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        if (!m_AnimationToPlay.isPlaying)
        {
            m_AnimationToPlay.Play();
        }
    }

}
