using UnityEngine;

/// <summary>
/// Wheelbarrow pushed along its track by dragging: the finger's move along X runs the track
/// animation forward or back. The animation position (0 at the start, 1 at the end) tells the
/// drill machine whether the wheelbarrow stands under it.
/// </summary>
public class WheelBarrowBehaviourModel : StandardStaticBehaviourModel
{
    [SerializeField]
    protected Animation m_Animation;
    [SerializeField]
    protected string m_AnimationName;
    /// <summary>
    /// Finger distance along X that runs the whole animation.
    /// </summary>
    [SerializeField]
    protected float m_Length = 3f;

    protected float m_Position;
    protected float m_StartPosition;
    protected float m_StartX;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_StartX = mousePosition.x;
        m_StartPosition = m_Position;
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        SetAnimationPosition(m_StartPosition + (mousePosition.x - m_StartX) / m_Length);
    }

    protected void SetAnimationPosition(float position)
    {
        m_Position = Mathf.Clamp01(position);

        AnimationState state = m_Animation[m_AnimationName];
        state.enabled = true;
        state.weight = 1f;
        state.normalizedTime = m_Position;
        m_Animation.Sample();
        state.enabled = false;
    }

    public float GetCurAnimationPosition()
    {
        return m_Position;
    }
}
