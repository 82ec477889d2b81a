using UnityEngine;

/// <summary>
/// Pressing or releasing this plate makes the linked Scales recompute its tilt, because Scales
/// reads each side's pressed state.
/// </summary>
public class ScalesPlate : InteractableObject
{
    [SerializeField]
    protected Scales m_Scales;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_Scales.CalculateScalesPosition();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_Scales.CalculateScalesPosition();
    }
}
