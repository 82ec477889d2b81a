/*
 * Moves a projectile along a fixed parabola from where it was enabled, then destroys it when its
 * lifetime runs out. OnEnable caches the launch angle's sine and cosine and the origin. Update
 * places the object from the elapsed time. DestroyThisProjectile either removes it silently or
 * first plays a random ground-hit sound at the camera.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class BallisticMotion : InteractableObject
{
    public float m_velocity = 15.0f;
    public float m_alpha = 35.0f;
    public float m_LifetimeBallistic = 4.0f;

    private float COS_ALPHA;
    private float SIN_ALPHA;

    private Vector3 m_BallisticStartPosition;
    private float m_time;

    private AudioElement m_HitSound;

    private List<AudioClip> m_HitSounds = new List<AudioClip>();

    void Start()
    {
        m_HitSounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.HitGround1));
        m_HitSounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.HitGround2));
        m_HitSounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.HitGround3));
        m_HitSounds.Add(SoundManager.Instance.GetClip(CastleSounds.Floor3.HitGround4));
    }

    void OnEnable()
    {
        base.Start();
        COS_ALPHA = Mathf.Cos(m_alpha * Mathf.Deg2Rad);
        SIN_ALPHA = Mathf.Sin(m_alpha * Mathf.Deg2Rad);
        m_BallisticStartPosition = transform.position;
    }

    void OnDisable()
    {
        // Disabling always takes the quick path, with no hit sound.
        DestroyThisProjectile(true);
    }

    /// <summary>
    /// The position comes from the total elapsed time rather than per-frame steps. With a speed of
    /// 15 and an angle of 35°, after 1 s x ≈ 12.29 and y ≈ 8.60 − 4.9 = 3.70. x is negated, so the
    /// flight heads toward negative x.
    /// </summary>
    Vector3 GetBallisticUpdate(float dt)
    {
        m_time += dt;
        float x = m_velocity * m_time * COS_ALPHA;
        float y = m_velocity * m_time * SIN_ALPHA - 0.5f * 9.8f * m_time * m_time;

        return new Vector3(-x, y);
    }

    void Update()
    {
        transform.position = m_BallisticStartPosition + GetBallisticUpdate(Time.deltaTime);

        m_LifetimeBallistic -= Time.deltaTime;

        if (m_LifetimeBallistic <= 0.0f)
        {
            DestroyThisProjectile();
        }
    }

    private AudioClip GetRandomSound()
    {
        int i = Random.Range(0, m_HitSounds.Count);
        return m_HitSounds[i];
    }

    public void DestroyThisProjectile(bool quick = false)
    {
        if (quick)
        {
            Destroy(gameObject);
            return;
        }

        // The sound object is parented to the camera, so it outlives the projectile and stays with
        // the view.
        Camera cam = Camera.main;
        var camTransform = cam.transform;
        m_HitSound = SoundManager.Instance.CreateAudio(GetRandomSound(), 0, false, camTransform);
        Destroy(gameObject);

    }
}
