using UnityEngine;

/// <summary>
/// The part of a draggable character that tells the character selector how much room the character
/// takes in the panel and how far from its slot's center it stands.
/// </summary>
public class ObjectDragger : InteractableObject
{
    [SerializeField]
    protected float m_SelectionWidth = 1f;
    [SerializeField]
    protected Vector3 m_SelectionPositionDecenter = Vector3.zero;

    public float GetSelectionWidth()
    {
        return m_SelectionWidth;
    }

    public virtual Vector3 GetSelectionPositionDecenter()
    {
        return m_SelectionPositionDecenter;
    }
}
