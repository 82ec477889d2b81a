/*
 * Implements a button that fires only when a touch is released over it. ActionDown marks the touch
 * as inside. ActionStay re-tests the touch against the object's click bodies and raises
 * TouchEnters or TouchExits on each change. ActionUp re-tests once more and calls Do if the touch
 * is still inside. Optionally the object shrinks to m_MinScale while pressed and returns to
 * m_MaxScale on exit or reset.
 */
using UnityEngine;

public class PushUpInsideInteractable : InteractableObject
{
	[SerializeField]
	protected float m_MaxScale = 1f;

	[SerializeField]
	protected float m_MinScale = 0.85f;

	[SerializeField]
	protected bool m_UseScaling;

	[SerializeField]
	protected bool m_SingleSystemicTouch;

	private bool m_Inside;

	protected override void Init()
	{
		// Adds the scale tween component, disabled, only when scaling is enabled and none exists
		// yet.
		if (m_UseScaling && base.GetComponent<TweenLocalScale>() == null)
		{
			base.gameObject.AddComponent<TweenLocalScale>().enabled = false;
		}
	}

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);

		TouchEnters(mousePosition);
	}

	public override void ActionStay(Vector3 mousePosition)
    {
        RefreshInside(mousePosition);
    }

	private void RefreshInside(Vector3 mousePosition)
    {
        bool t = CalcIsInside(mousePosition);

        // Only transitions trigger callbacks, so holding a touch inside does not restart the
        // shrink tween every frame.
        if (t != m_Inside)
        {
            if (t)
            {
                TouchEnters(mousePosition);
            }
            else
            {
                TouchExits(mousePosition);
            }

			m_Inside = t;
        }
    }

    bool CalcIsInside(Vector3 mousePosition)
    {
        bool inside = false;
        RunChilds((PhysicsBody b) =>
        {
            // Any single child click body hit by the point counts as inside; other body types are
            // ignored.
            if (b.GetBodyType() == PhysicsBodyType.Click && b.Collides(mousePosition))
            {
                inside = true;
            }
        });

        return inside;
    }

	public override void ActionUp(Vector3 mousePosition)
    {
        RefreshInside(mousePosition);

        if (m_Inside)
        {
            // With m_SingleSystemicTouch set, Do runs only when the input system reports zero
            // touches at release.
            if (!m_SingleSystemicTouch || InputProcess.Instance.GetTouchCount() == 0)
            {
                Do();
            }

            // Releasing inside always ends the press visually, whether or not Do ran; releasing
            // outside has already exited through RefreshInside.
            TouchExits(mousePosition);
        }
    }

	protected virtual void TouchEnters(Vector3 mousePosition)
    {
        m_Inside = true;

        if (m_UseScaling)
        {
            TweenLocalScale.Begin(gameObject, 0.1f, m_MinScale * Vector3.one);
        }
    }

	protected virtual void TouchExits(Vector3 mousePosition)
    {
        m_Inside = false;

        if (m_UseScaling)
        {
            TweenLocalScale.Begin(gameObject, 0.1f, m_MaxScale * Vector3.one);
        }
    }

	public override void ResetState()
	{
		base.ResetState();

        m_Inside = false;

		if (m_UseScaling)
		{
			// Reset snaps the scale directly instead of tweening it.
			transform.localScale = m_MaxScale * Vector3.one;
		}
	}

	protected virtual void Do()
    {
        
    }
}
