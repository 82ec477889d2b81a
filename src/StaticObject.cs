/*
 * Registers with StaticObjectsRegistrator on every enable and unregisters on destroy, skipping
 * that step when RegisterManager is gone.
 */
using UnityEngine;

public class StaticObject : ObjectBase
{
	protected float m_Scale = 1f;
	protected Vector3 m_InitialScale;
	protected Vector3 m_InitialRotation;

	protected void OnEnable()
	{
		RegisterManager.Instance.GetComponent<StaticObjectsRegistrator>().Register(this);
	}

	protected override void OnDestroy()
	{
		if (RegisterManager.Instance != null)
		{
			RegisterManager.Instance.GetComponent<StaticObjectsRegistrator>().Unregister(this);
		}
	}
}
