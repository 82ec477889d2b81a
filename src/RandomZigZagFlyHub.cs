/*
 * Fades every child RandomZigZagEntity between alpha 0 and 1 based on named disablers. Any key
 * registered through Enable(false, key) sends the target to 0, and the target returns to 1 only
 * when all keys are removed. Alpha moves toward the target at 2 units per second, and entities
 * stop moving at or below 0.01.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomZigZagFlyHub : InteractableObject
{
	[SerializeField]
	protected PhysicsCapsule m_PhysicsBody;
	protected float m_Alpha;
	protected float m_Target;
	[SerializeField]
	protected bool m_InitialyAlpha1;

	/// <summary>
	/// Being a set, a key added twice needs only one removal.
	/// </summary>
	protected HashSet<string> m_Disablers = new HashSet<string>();

	protected override void Init()
	{
		base.Init();
		SetInitialAlpha();
	}

	public PhysicsCapsule GetBody()
	{
		return m_PhysicsBody;
	}

	protected void OnEnable()
	{
		this.StopAllCoroutines();
		// Restarts the fade when the object is enabled, because disabling the object stops its
		// coroutines.
		this.StartCoroutine(Method());
	}

	public void Enable(bool e, string key)
	{
		if (e)
		{
			m_Disablers.Remove(key);
		}
		else
		{
			m_Disablers.Add(key);
		}

		m_Target = (m_Disablers.Count == 0) ? 1f : 0f;

		StopAllCoroutines();
		StartCoroutine(Method());
	}

	protected IEnumerator Method()
	{
		// Exact comparison ends the loop because MoveTowards lands exactly on the target; a full
		// fade takes 0.5 seconds.
		while (m_Alpha != m_Target)
		{
			m_Alpha = Mathf.MoveTowards(m_Alpha, m_Target, Time.deltaTime * 2f);
			foreach (RandomZigZagEntity e in GetComponentsInChildren<RandomZigZagEntity>(true))
			{
				e.SetAlpha(m_Alpha);
			}
			yield return null;
		}
	}

	public override void ResetState()
	{
		base.ResetState();
		m_Disablers.Clear();
		SetInitialAlpha();
		// Reset sets alpha immediately and cancels any fade in progress.
		this.StopAllCoroutines();
	}

	protected void SetInitialAlpha()
	{
		m_Alpha = m_Target = m_InitialyAlpha1 ? 1f : 0f;
		foreach (RandomZigZagEntity e in GetComponentsInChildren<RandomZigZagEntity>(true))
		{
			e.SetAlpha(m_Alpha);
		}
	}

	public bool IsEnabled()
	{
		return m_Alpha > 0.01f;
	}
}
