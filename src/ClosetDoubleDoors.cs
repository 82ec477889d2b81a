/*
 * Turns the open-door state into the corner transforms passed to the camera resolution and the
 * clip container, and disables closet button scrolling when both doors are closed.
 */
using UnityEngine;

public class ClosetDoubleDoors : DoubleDoors
{
    [SerializeField] protected Transform m_LeftBottom;
    [SerializeField] protected Transform m_RightTop;
    [SerializeField] protected Transform m_LeftAlternate;
    [SerializeField] protected Transform m_RightAlternate;
    [SerializeField] protected CameraSetResolution m_Resolution;
    [SerializeField] protected CameraClipContainer m_Container;
    [SerializeField] protected Closet m_Closet;

    public override void SetState(ClosetDoubleDoorsState state)
    {
        Transform lb = m_LeftBottom;
        Transform rt = m_RightTop;

        switch(state) {
            // With no door open, both corners are m_LeftBottom; with one door open, that door's
            // side keeps its own corner and the other side uses its alternate transform.
            case ClosetDoubleDoorsState.None:
                lb = m_LeftBottom;
                rt = m_LeftBottom;
                break;
            case ClosetDoubleDoorsState.Both:
                lb = m_LeftBottom;
                rt = m_RightTop;
                break;
            case ClosetDoubleDoorsState.Left:
                lb = m_LeftBottom;
                rt = m_RightAlternate;
                break;
            case ClosetDoubleDoorsState.Right:
                lb = m_LeftAlternate;
                rt = m_RightTop;
                break;
        }

        // Any of the three targets may be unassigned, and is then skipped.
        m_Resolution?.SetTransforms(lb, rt);
        m_Container?.SetTransforms(lb, rt);
        m_Closet?.ButtonScrollingEnabled(state != ClosetDoubleDoorsState.None);
    }
}
