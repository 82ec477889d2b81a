/*
 * Two-state wet effect. On Init it sums the areas of child click bodies that are circles or
 * capsules, excluding selection bodies, and turns that area into an emission rate. Turning it on
 * spawns a wet particle system under this object, whose position is re-randomized every frame on
 * one of those bodies; every third pick prefers m_ImportantBodies. Turning it off or resetting
 * destroys the particles and stops that loop. Cleaned turns the effect off and starts achievements
 * on child markers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class WetEffect : Simple2StatesObject
{
    [SerializeField]
    protected float m_LifeTime;
    [SerializeField]
    protected Transform m_Center;
    [SerializeField]
    public PhysicsBody[] m_ImportantBodies;

    /// <summary>
    /// The live particle system; null while the effect is off.
    /// </summary>
    protected ParticleSystem m_WetEffect = null;
    /// <summary>
    /// Counts picks so every third one can switch to an important body.
    /// </summary>
    protected int m_Count = 0;
    protected int m_Rate;
    [SerializeField]
    protected float m_RateMul = 1f;

    protected List<PhysicsBody> m_Bodies = new List<PhysicsBody>();
    /// <summary>
    /// Only stored here for other code to read; ResetState clears it.
    /// </summary>
    protected bool m_ContinuesOn = false;

    protected override void Init()
    {
        base.Init();

        float area = 0.0f;

        RunChilds<PhysicsBody>((PhysicsBody b) =>
            {
                if (b.GetBodyType() == PhysicsBodyType.Click)
                {
                    // Unity objects convert to bool as not-null, so only circles and capsules pass
                    // this check.
                    if (b as PhysicsSingleCircle || b as PhysicsCapsule)
                    {
                        if (!( b is PhysicsSelectionBody))
                        {
                            area += b.GetArea();
                            m_Bodies.Add(b);
                        }
                    }
                }
            });

        // Example: a total area of 0.5 with m_RateMul 1 gives 5.5, which the int cast turns into
        // 5.
        m_Rate = (int)(area * 11f * m_RateMul);
    }

    protected override void SetOn(bool on, bool silent)
    {
        base.SetOn(on, silent);
        // Destroying first means switching on again never leaves an older emitter running, and it
        // also stops the update coroutine.
        DestroyParticles();
        if (on)
        {
            GameObject wetObj = ParticleManager.CreateEffect(ParticleType.WetParticle, new Vector3(-0.13f, 0.44f, -0.01f), Vector3.one , transform, - 1.0f);
            m_WetEffect = wetObj.GetComponent<ParticleSystem>();
            m_WetEffect.EmitionRateOverTime(m_Rate);
            RandomizePoint();
          
            StartCoroutine(UpdatePointMethod());
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        DestroyParticles();
        m_ContinuesOn = false;
    }

    protected void DestroyParticles()
    {
        if (m_WetEffect != null)
        {
            GameObjectHelper.Destroy(m_WetEffect.gameObject);
            m_WetEffect = null;
            // Coroutines stop only here, so the update loop always ends together with its
            // particles.
            this.StopAllCoroutines();
        }
    }

    protected void RandomizePoint()
    {
        if (m_WetEffect != null)
        {
            if (m_Bodies.Count > 0)
            {
                // Each component is drawn from [-0.5, 0.5) and then normalized. If both components
                // are zero, the result is a zero vector and the point gets no offset.
                Vector3 direction = new Vector3(Random.Range(0, 10000) / 10000f - 0.5f, Random.Range(0, 10000) / 10000f - 0.5f, 0f);
                direction.Normalize();
                Vector3 center = transform.position;
                int rndIndex = Random.Range(0, m_Bodies.Count);

                PhysicsBody body = m_Bodies[rndIndex];
                m_Count++;
                if (m_Count % 3 == 0)
                {
                    // The important body is picked by Random.Range(0, 10000) modulo the array
                    // length.
                    if (m_ImportantBodies.Length > 0)
                    {
                        body = m_ImportantBodies[(Random.Range(0,10000))% m_ImportantBodies.Length];
                    }
                }
         

                if (body is PhysicsSingleCircle)
                {
                    PhysicsSingleCircle circle = (PhysicsSingleCircle)body;
                    // The circle point is shifted up to 85% of the radius from the body's center.
                    float shift = (Random.Range(0, 10000) / 10000f) * circle.GetRadius() * 0.85f;
                    Vector3 position = circle.transform.position - center;
                    direction *= shift;
                    position += direction;
                    position.z = -0.25f;
                    m_WetEffect.transform.localPosition = position;
                }
                else if (body is PhysicsCapsule)
                {
                    PhysicsCapsule cap = (PhysicsCapsule)body;
                    Vector3 pa = cap.GetA().transform.position - center;
                    Vector3 pb = cap.GetB().transform.position - center;
                    float delta = (Random.Range(0, 10000) / 10000f);
                    // The capsule point is a random mix of end A and end B along the segment, then
                    // shifted up to 30% of the radius.
                    Vector3 position = pa * delta + (1f - delta) * pb;
                    float shift = (Random.Range(0, 10000) / 10000f) * cap.GetRadius() * 0.3f;
                    direction *= shift;
                    position += direction;
                    position.z = -0.12f;
                    m_WetEffect.transform.localPosition = position;
                }

                Vector3 resultV = m_WetEffect.transform.position - this.transform.position;
                ParticleSystem.MainModule main = m_WetEffect.main;
                // Lifetime grows with the emitter's height above this object. For example, 1.0
                // above gives 0.3 seconds, and anything below 0.2, including negative heights,
                // gives 0.06 seconds.
                main.startLifetime = Mathf.Clamp(resultV.y, 0.2f, float.MaxValue) * 0.3f;
            }
        }
    }

    protected IEnumerator UpdatePointMethod()
    {
        while (true)
        {
            RandomizePoint();
            // Runs once per frame, so the emitter moves every frame.
            yield return null;
        }
    }

    public void Cleaned()
    {
        this.SetOn(false);
        this.RunChildsObjectScope<AchievementMarker>((AchievementMarker m)=>
            {
                m.StartAchievement(AchievementType.SimpleAchievement, 0.5f);
            });
    }

    public bool IsContinuesOn()
    {
        return m_ContinuesOn;
    }

    public void SetContinuesOn(bool c)
    {
        m_ContinuesOn = c;
    }

    //Tests
    [Button("Set Effect")]
    public void Set()
    {
        // Inspector button handler from Odin that turns the effect on for testing.
        SetOn(true);
    }
}
