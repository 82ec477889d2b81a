/*
 * Shows a hint while this object is pressed. ActionDown starts a hint through HintsManager only
 * when none is running and the current world differs from m_DependantWorld, centring it on
 * m_Center or on the parent object. Release, ResetState and OnDisable all stop and clear the
 * stored hint. Forget finalises the hint key with the manager.
 */
using UnityEngine;

public class DynamicHint : InteractableObject
{
	[SerializeField]
	protected string m_HintPrefab;
	[SerializeField]
	protected string m_HintKey;
	[SerializeField]
	protected Transform m_Destination;
	[SerializeField]
	protected string m_DependantWorld;
	[SerializeField]
	protected Transform m_Center;
	[SerializeField]
	protected float m_Scale = 1.4f;

	protected HintEntity m_Hint;

	public override void ActionDown(Vector3 mousePosition, int index)
	{
		base.ActionDown (mousePosition, index);

		if (m_Hint == null )
		{
			if (World.Instance.GetWorld () != m_DependantWorld)
			{
				Transform center = m_Center;
				if (m_Center == null)
				{
					center = GetParentObject().transform;
				}
				m_Hint = HintsManager.Instance.StartHint(m_Destination, center, m_HintPrefab, m_HintKey, 0f, m_Scale);
			}
		}
	}

	public override void ActionUp(Vector3 mousePosition)
	{
		base.ActionUp (mousePosition);

		if (m_Hint != null)
		{
			m_Hint.Stop();
			// Dropping the reference lets the next press start a new hint.
			m_Hint = null;
		}
	}

	public override void ResetState()
	{
		base.ResetState();

		if (m_Hint != null)
		{
			m_Hint.Stop ();
			m_Hint = null;
		}
	}

	protected void OnDisable()
	{
		if (m_Hint != null)
		{
			m_Hint.Stop();
			m_Hint = null;
		}
	}

	public void Forget()
	{
		HintsManager.Instance.FinalizeKey (m_HintKey);
	}
}
