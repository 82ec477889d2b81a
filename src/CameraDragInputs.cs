using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The touches that fall on no object: one finger dragged over the world pans the camera sideways, and
/// the camera glides on when the finger lets go. A touch that does not move does nothing.
/// </summary>
public class CameraDragInputs
{
    protected Dictionary<int, Vector3> m_Positions = new Dictionary<int, Vector3>();
    protected int m_DragIndex = -1;
    protected float m_Velocity;
    protected float m_FrameDelta;
    protected bool m_Moved;

    public void ButtonDown(int index, Vector3 worldPos)
    {
        m_Positions[index] = worldPos;
        if (m_DragIndex < 0)
        {
            m_DragIndex = index;
            m_Velocity = 0f;
            m_FrameDelta = 0f;
            m_Moved = false;
        }
    }

    public void ButtonHold(int index, Vector3 worldPos)
    {
        if (index != m_DragIndex || !m_Positions.ContainsKey(index) || CameraControll.Instance == null)
            return;

        // The touch keeps its place in the world: the camera moves by what the finger moved.
        float dx = m_Positions[index].x - worldPos.x;
        if (Mathf.Abs(dx) > 0.0001f)
        {
            m_Moved = true;
            CameraControll.Instance.MoveCamera(dx);
        }
        m_FrameDelta += dx;
    }

    public void ButtonUp(int index)
    {
        if (!m_Positions.Remove(index))
            return;
        if (index == m_DragIndex)
        {
            if (m_Moved && CameraControll.Instance != null)
                CameraControll.Instance.SetCameraInertion(m_Velocity);
            m_DragIndex = -1;
        }
    }

    public void AllUp()
    {
        m_Positions.Clear();
        m_DragIndex = -1;
    }

    /// <summary>
    /// Once a frame: the speed of the drag, given to the camera when the finger lets go.
    /// </summary>
    public void Process()
    {
        if (m_DragIndex >= 0 && Time.deltaTime > 0f)
            m_Velocity = m_FrameDelta / Time.deltaTime;
        m_FrameDelta = 0f;
    }
}
