using UnityEngine;

/// <summary>
/// Dragger of a character; keeps the displacement that the dragging applied to the character beside the
/// finger's own motion.
/// </summary>
public class CharacterDragger : ObjectDragger
{
    protected Vector2 m_Displacement;

    public virtual void Displace(Vector2 displace)
    {
        m_Displacement += displace;
    }

    public Vector2 GetDisplacement()
    {
        return m_Displacement;
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Displacement = Vector2.zero;
    }
}
