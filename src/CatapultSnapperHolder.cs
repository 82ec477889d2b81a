/*
 * Catapult cup that loads projectiles and fires them after a delay. The first snap schedules a
 * fire time. Update then sets the animator's Fire trigger, and PlaySounds clears the schedule and
 * starts a random in-flight rock sound. Snapping is allowed only while the animator, taken from
 * the grandparent object, sits in a finished Idle state, and OnEnable puts it there.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatapultSnapperHolder : SnapperHolder
{
    AudioElement m_FlySound;
    /// <summary>
    /// Absolute Time.time at which to fire; -1 means nothing is scheduled.
    /// </summary>
    float m_FireTime = -1;
    public float m_FireDelay = 1;
    public bool m_AutoFire = true;
    List<AudioClip> m_FlySounds = new List<AudioClip>();

	// Use this for initialization
    public override void Start()
    {
        base.Start();
        m_FlySounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.RockFly1));
        m_FlySounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.RockFly2));
        m_FlySounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.RockFly3));
        m_FlySounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.RockFly4));
    }

    public override bool CanSnap(Snapper snapper)
    {
        AnimatorStateInfo stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
        // Layer 0 must be in Idle with normalizedTime at least 1, so the Idle clip has played
        // through at least once.
        return base.CanSnap(snapper) && stateInfo.IsName("Idle") && stateInfo.normalizedTime >= 1f;
    }

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);
        // Only the first snap of a load schedules a shot. Later snaps before firing keep the
        // original time, so a snap at 10s with a delay of 1 fires at 11s.
        if (m_FireTime < 0)
        {
            m_FireTime = Time.time + m_FireDelay;
            // With auto fire, the loaded projectile's collider is turned off so it cannot be
            // touched again before launch.
            if (m_AutoFire) snapper.GetComponent<Collider2D>().enabled = false;
        }
    }

    void Update()
    {
        if(m_FireTime > 0 && Time.time >= m_FireTime && m_AutoFire)
        {
            m_Animator.SetTrigger("Fire");
            PlaySounds();
        }
    }

    public void PlaySounds()
    {
        SoundManager.Instance.CreateAudio(CastleSounds.Floor3.CatapultFire);
        // Clearing the time here is what stops Update from setting Fire again every frame.
        m_FireTime = -1;
        if (GetSnappedSnappers()[0] != null) m_FlySound = SoundManager.Instance.CreateAudio(GetRandomSound(), 0.2f, false, transform);
    }

    void OnDisable()
    {
        m_FlySound?.Stop();
    }
    void OnEnable()
    {
        // Jumping to the end of Idle lets CanSnap accept a projectile right after the object is
        // enabled.
        m_Animator.Play("Idle", 0, 1f);
    }

    AudioClip GetRandomSound()
    {
        // Integer Random.Range excludes the maximum, so with four clips this yields 0 to 3.
        int random = Random.Range(0, m_FlySounds.Count);
        Debug.Log("Random sound:" + random);
        return m_FlySounds[random];
    }

    Animator m_Animator { get { return Get<Animator>(1); } }

    public override void InitComponents()
    {
        base.InitComponents();
        // The Animator lives two levels up the hierarchy.
        m_Components.Add(1, transform.parent.parent.GetComponent<Animator>());
    }
}
