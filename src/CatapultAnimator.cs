/*
 * Runs one catapult launch. Anim_Start fires the trigger, plays sounds and disables physics on the
 * loaded items and the holder's collider; Anim_End re-enables them, and Anim_FlightEnd destroys
 * the launched items. Disable, reset and save force the animation to its end.
 */
using UnityEngine;

public class CatapultAnimator : InteractableObject
{
    [SerializeField]
    protected Animator m_Animator;
    [SerializeField]
    protected SnapperHolder m_SnapperHolder;
    [SerializeField]
    protected PhysicsBody m_SnapperCollider;
    protected bool m_Busy;
    protected string[] m_FlySounds = new string[]
	{
		CastleSounds.Floor3.RockFly1,
		CastleSounds.Floor3.RockFly2,
		CastleSounds.Floor3.RockFly3,
		CastleSounds.Floor3.RockFly4,
    };

    public void Anim_Start()
    {
		m_Busy = true;
		m_Animator.SetTrigger("Fire");
		SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CatapultFire, 0, false, transform);
		if(m_SnapperHolder.GetAnySnappedSnapper() != null)
		{
			SoundManager.Instance.CreateAudio(m_FlySounds[Random.Range(0, m_FlySounds.Length)], 0.3f, false, transform);
		}
		// The hash-code key passed here is passed again in Anim_End to enable the same bodies.
		m_SnapperHolder.Run<PhysicsBody>(b=> b.EnableBy(false, GetHashCode().ToString()));
		m_SnapperCollider.EnableBy(false, GetHashCode().ToString());
	}

	protected void Anim_End()
    {
		m_Busy = false;
		m_SnapperHolder.Run<PhysicsBody>(b=> 
		{
			b.EnableBy(true, GetHashCode().ToString());
			b.Refresh();
		});
		m_SnapperCollider.EnableBy(true, GetHashCode().ToString());
		m_SnapperCollider.Refresh();
    }
	protected void Anim_FlightEnd()
	{
		var snapper = m_SnapperHolder.GetSnappedSnappers();
		// ToArray gives a fixed copy to loop over while items are destroyed.
		foreach (var item in snapper.ToArray())
		{
			if(item != null)
			{
				GameObjectHelper.Destroy(item.GetParentObject().gameObject);
			}
		}
	}
	protected void OnDisable()
	{
		ResetAnimation(m_Busy);
    }

	protected void ResetAnimation(bool hard)
	{
		if(gameObject.activeInHierarchy)
		{
			// Advances the Animator ten seconds to reach the end of a launch; skipped while
			// inactive. A hard reset then also destroys loaded items, and disable counts as hard
			// only mid-launch.
			m_Animator.Update(10);
		}
		Anim_End();
		if(hard)
		{
			Anim_FlightEnd();
		}
    }
	public override void ResetState()
	{
		base.ResetState();
		ResetAnimation(true);
	}

	public override void PreSave ()
	{
		ResetAnimation(true);
	}

	public bool IsBusy()
	{
		return m_Busy;
	}
	
}
