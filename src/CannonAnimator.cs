/*
 * Wraps the cannon's Animator. ReadyToFire is set from Cannon while idle, Anim_Start raises Fire
 * and marks the animator busy, and handlers such as Anim_Wick and Anim_Shoot play sounds only
 * during a shot. Anim_End releases and destroys the snapped ammo, clears Fire and has Cannon
 * recompute readiness. Disable, reset, save and load all cut a shot short through
 * DestroyActionInProgress.
 */
using UnityEngine;
using System.Collections.Generic;

public class CannonAnimator : InteractableObject
{
    [SerializeField]
    protected Animator m_Animator;
    [SerializeField]
    protected SnapperHolder m_SnapperHolder;
    protected string[] m_FlySounds = new string[]
	{
		CastleSounds.Floor3.RockFly1,
		CastleSounds.Floor3.RockFly2,
		CastleSounds.Floor3.RockFly3,
		CastleSounds.Floor3.RockFly4,
    };
	[SerializeField]
	protected List<Transform> m_Particles;
	[SerializeField]
	protected Cannon m_Cannon;
	[SerializeField]
	protected SoundType m_EnterSound;
	[SerializeField]
    protected SoundType m_CancelSound;
	[SerializeField]
    protected SoundType m_ShootSound;
	[SerializeField]
    protected SoundType m_SnapSound;
	/// <summary>
	/// Set from Anim_Start until Anim_End; while it is set, ReadyToFire is frozen and the shot
	/// sounds are allowed.
	/// </summary>
	protected bool m_Busy;
	
	public bool IsBusy()
	{
		return m_Busy;
	}
    /// <summary>
    /// Ignored during a shot, so the cannon cannot flip ReadyToFire mid-animation; speed goes back
    /// to 1 after a possible 1000 from DestroyActionInProgress.
    /// </summary>
    public void EntersProjectile(bool p)
    {
		if(!m_Busy)
		{
			m_Animator.SetBool("ReadyToFire", p);
			m_Animator.speed = 1f;
		}
    }
    public void Anim_Start()
    {
		m_Busy = true;
		m_Animator.SetBool("Fire", true);
		m_Animator.speed = 1f;
	}

	protected void AmmoSnapSound()
	{
		SoundManager.Instance.CreateAudio(m_SnapSound, 0, false, transform);
	}
    
    protected void AmmoEnterSound()
    {
        SoundManager.Instance.CreateAudio(m_EnterSound, 0, false, transform);
    }

    protected void AmmoLeaveSound()
    {
        SoundManager.Instance.CreateAudio(m_CancelSound, 0, false, transform);
    }

    protected void ShootSound()
    {
        SoundManager.Instance.CreateAudio(m_ShootSound, 0, false, transform);
    }
	protected void Anim_Down()
	{
		SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CannonBarrelDown, 0, false, transform);
    }
	protected void Anim_Up()
	{
		SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CannonBarrelUp, 0, false, transform);
	}
	protected void Anim_Wick()
	{
		if(m_Busy)
		{
			SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CannonWickBurn, 0, false, transform);
		}
	}
	protected void Anim_Roll_Back()
	{
		if(m_Busy)
		{
			SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CannonRoll, 0, false, transform);
		}
	}
	/// <summary>
	/// Releases the holder before destroying the ammo's parent, then has Cannon set ReadyToFire
	/// from projectiles still inside.
	/// </summary>
	protected void Anim_End()
	{
		m_Busy = false;
		var sn = m_SnapperHolder.GetAnySnappedSnapper();
		if (sn != null)
		{
			m_SnapperHolder.Release(sn);
			GameObjectHelper.Destroy(sn.GetParentObject().gameObject);
		}
		m_Animator.SetBool("Fire", false);
		m_Animator.speed = 1f;
		m_Cannon.Refresh();
    }

	public bool IsReadyToFire()
	{
		return m_Animator.GetBool("ReadyToFire");
	}

	protected void Anim_Shoot()
	{
		if(m_Busy)
		{
			SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CannonFire, 0, false, transform);
			// Integer Random.Range excludes its upper bound, so id runs from 0 to 3 across the
			// four fly sounds.
			int id = Random.Range(0, m_FlySounds.Length);
			SoundManager.Instance.CreateAudio(m_FlySounds[id], 0, false, transform);
		}
	}
	protected void DestroyActionInProgress()
	{
		Anim_End();
		// Anim_End resets speed to 1, so this 1000 set afterwards holds and makes the Animator run
		// a thousand times faster.
		m_Animator.speed = 1000;
		foreach (var item in m_Particles)
		{
			item.gameObject.SetActive(false);
		}
	}
	protected void OnDisable()
	{
		DestroyActionInProgress();
	}
	public override void ResetState()
	{
		base.ResetState();
		DestroyActionInProgress();
	}
	public override void PreSave ()
	{
		DestroyActionInProgress();
	}
	public override void PostLoad ()
	{
		DestroyActionInProgress();
	}
}
