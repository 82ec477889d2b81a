/*
 * Gives a press-and-release button a two-picture look: the pressed picture shows while the touch
 * is inside and the idle picture otherwise, including after a state reset. Either transform may be
 * left unassigned, and then only the other is toggled.
 */
using UnityEngine;

public class PushUpInsideDoubleImageButton : PushUpInsideInteractable
{
	[SerializeField]
	protected Transform m_IdleTransform;

	[SerializeField]
	protected Transform m_PressedTransform;

	protected override void TouchEnters(Vector3 mousePosition)
	{
		// Calling the base first keeps the inside flag and the optional scale tween in step with
		// the visuals.
		base.TouchEnters(mousePosition);

		if (m_PressedTransform != null)
		{
			m_PressedTransform?.gameObject.SetActive(true);
		}

		if (m_IdleTransform != null)
		{
			m_IdleTransform?.gameObject.SetActive(false);
		}
	}

	protected override void TouchExits(Vector3 mousePosition)
	{
		base.TouchExits(mousePosition);

		if (m_PressedTransform != null)
		{
			m_PressedTransform.gameObject.SetActive(false);
		}

		if (m_IdleTransform != null)
		{
			m_IdleTransform.gameObject.SetActive(true);
		}
	}

	public override void ResetState()
    {
        base.ResetState();

        if (m_PressedTransform != null)
        {
            m_PressedTransform.gameObject.SetActive(false);
        }

        if (m_IdleTransform != null)
        {
            m_IdleTransform.gameObject.SetActive(true);
        }
    }
}
