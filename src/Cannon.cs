/*
 * Puts the cannon animator into ReadyToFire while any body is inside whose root name, with its id
 * truncated, is in the projectile list. When clickable, a tap also sets it, and a coroutine clears
 * it one second later unless the animator is busy or projectiles remain inside.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cannon : InteractableObject
{
	/// <summary>
	/// Projectile bodies now overlapping; because it is a set, repeated enters of one body count
	/// once.
	/// </summary>
	protected HashSet<PhysicsBody> m_Bodies = new HashSet<PhysicsBody>();
	[SerializeField]
	protected CannonAnimator m_Animator;
	[SerializeField]
	protected List<string> m_ProjectilesNames;
	[SerializeField]
	protected CannonSnapperHolder m_SnapperHolder;
	[SerializeField]
	protected bool m_Clickable;
	protected Coroutine m_ClickOpen;

	public override void ColliderEnters (PhysicsBody p)
	{
		string name = RegistratorNamesAndIds.TruncateId(p.GetRoot().name);
		if(m_ProjectilesNames.Contains(name))
		{
			m_Bodies.Add(p);
			Refresh();
		}
    }
	
	public override void ColliderExits (PhysicsBody p)
	{
		string name = RegistratorNamesAndIds.TruncateId(p.GetRoot().name);
		if(m_ProjectilesNames.Contains(name))
		{
			m_Bodies.Remove(p);
			Refresh();
		}
    }
	public void Refresh()
	{
		m_Animator.EntersProjectile(m_Bodies.Count > 0);
	}

	public override void ActionDown (Vector3 mousePosition, int index)
	{
		base.ActionDown(mousePosition, index);
		if(!m_Clickable || m_Animator.IsBusy())
		{
			return;
		}
		if(m_ClickOpen != null)
		{
			Debug.Log("Coroutine already running");
			return;
		}
		m_Animator.EntersProjectile(true);
		m_ClickOpen = StartCoroutine(CloseOpened());
    }

	IEnumerator CloseOpened()
	{
		yield return new WaitForSeconds(1);
		if(!m_Animator.IsBusy())
		{
			if(m_Bodies.Count <= 0)
			{
				m_Animator.EntersProjectile(false);
			}
		}
		m_ClickOpen = null;
    }

	/// <summary>
	/// Clears the handle so that a coroutine stopped when the object goes inactive cannot refuse
	/// later taps.
	/// </summary>
	void OnDisable()
	{
		m_ClickOpen = null;
	}

	public override void ResetState ()
	{
		m_Bodies.Clear();
	}
}
