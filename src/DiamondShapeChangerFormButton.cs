/*
 * Button that steps the changer's selected shape by m_Delta, with a click sound and press-scale
 * feedback.
 */
using UnityEngine;

public class DiamondShapeChangerFormButton : InteractableObject
{
    [SerializeField]
    protected DiamondShapeChanger m_Changer;
    [SerializeField]
    protected Transform m_Button;
    /// <summary>
    /// A negative value steps backward; SetShapeType wraps the result, so -1 from icon 0 gives the
    /// last icon.
    /// </summary>
    [SerializeField] protected int m_Delta = 1;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform, true, null);
        m_Button.localScale = new Vector3(0.85f, 0.85f, 1.0f);
        // Selection is frozen during a change because the "Change" key frame reads the shape type
        // when it fires.
        if (!m_Changer.IsInProcess())
        {
            m_Changer.SetShapeType(m_Changer.GetShapeType() + m_Delta);
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_Button.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
