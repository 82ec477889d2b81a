/*
 * Scales m_ScaleTransform by a multiple of m_DefaultScale while keeping the listed transforms at
 * this object's world scale. DoScale starts a TweenLocalScale whose update delegate re-runs
 * RescalePreservedTransforms. Init and PostLoad also call it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicScaler : InteractableObject
{
	[SerializeField]
	protected Transform m_ScaleTransform;
	[SerializeField]
	protected float m_DefaultScale = 1f;
	[SerializeField]
	protected List<Transform> m_PreserveScaleTransforms;

	protected Vector3 m_Scale = Vector3.one;

	protected override void Init ()
	{
		RescalePreservedTransforms ();
	}

	public void SetScale(float scale, float time)
	{
		// z stays 1. For example, scale 2 with default 1.5 targets (3, 3, 1).
		DoScale (new Vector3 (scale * m_DefaultScale, scale * m_DefaultScale, 1f), time);
	}

	protected void DoScale(Vector3 scale, float time)
	{
		m_Scale = scale;
		TweenLocalScale.Begin (m_ScaleTransform.gameObject, time, m_Scale).m_UpdateDelegate = new NoArgumentDelegate (RescalePreservedTransforms);
	}

	public override void ResetState ()
	{
		// This resets without a tween and disables the tween component. The stored scale becomes
		// one while the transform gets the default scale.
		m_Scale = Vector3.one;
		m_ScaleTransform.localScale = m_Scale * m_DefaultScale;
		m_ScaleTransform.GetComponent<TweenLocalScale> ().enabled = false;
	}

	public void RescalePreservedTransforms()
	{
		var currentLossyScale = transform.lossyScale;

		foreach (var it in m_PreserveScaleTransforms)
		{
			var targetLoccalScale = it.localScale;
			var parentLossyScale = it.parent.lossyScale;

			// Local scale becomes this object's lossy scale over the parent's, so world scales
			// match. For example, lossy 2 under parent lossy 4 gives 0.5. The x and y signs come
			// from the current local scale, and z is unchanged.
			Vector3 t1 = GameObjectHelper.DivVector(Vector3.one, parentLossyScale);
			Vector3 t2 = GameObjectHelper.MulVector(t1, currentLossyScale);

			t2 = new Vector3(Mathf.Sign(targetLoccalScale.x) * Mathf.Abs(t2.x), Mathf.Sign(targetLoccalScale.y) * Mathf.Abs(t2.y), targetLoccalScale.z);

			it.localScale = t2;
		}
	}

	public Vector3 GetScale()
	{
		return m_Scale;
	}

	public override void PostLoad ()
	{
		base.PostLoad ();
		RescalePreservedTransforms ();
	}
}
