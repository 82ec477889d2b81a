/*
 * Grows and clears Putos bubbles under this object while soap or sponge bodies are inside its
 * collider. A soap or sponge is tracked only if it was pressed when it entered, and ColliderExits
 * drops it. While any are tracked, a loop runs every 0.1 s: it lights the unlit bubble nearest to
 * any soap and puts out the lit bubble nearest to any sponge. When a tick takes the count of lit
 * bubbles from some to none, Cleaned runs. A second, per-frame loop moves the child particle
 * systems to a random lit bubble and sets their emission rate from the lit count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubblesEffect : InteractableObject
{
    /// <summary>
    /// A HashSet, so a soap that enters twice is held only once; the sponge set below works the
    /// same way.
    /// </summary>
    protected HashSet<Soap> m_Soap = new HashSet<Soap>();
    protected HashSet<Sponge> m_Sponge = new HashSet<Sponge>();

    /// <summary>
    /// Filled once in Awake and used by every scan below.
    /// </summary>
    protected Putos[] m_Entities;
    /// <summary>
    /// The two coroutine handles are kept so each refresh can stop the previous loop first, leaving
    /// at most one of each running.
    /// </summary>
    protected Coroutine m_UpdateCoroutine;
    protected Coroutine m_ParticlesCoroutine;

    protected override void Awake()
    {
        // Without includeInactive, only Putos on active children are found; each gets this as
        // parent so its own auto-off timer can call RefreshParticles.
        m_Entities = this.GetComponentsInChildren<Putos>();
        foreach(Putos p in m_Entities)
        {
            p.SetParent(this);
        }
    }

    protected void OnEnable()
    {
        // Unity stops coroutines when the object is deactivated, so enabling restarts both loops
        // from the current bubbles and tracked sets.
        RefreshParticles();
        RefreshInteraction();
    }

    public bool IsHalfBubbled()
    {
        int count = 0;
        foreach(Putos p in m_Entities)
        {
            if(p.IsOn())
            {
                count += 1;
            }
        }

        // The lit count must be strictly more than half, and the division is integer: with 5
        // bubbles 5/2 is 2, so 3 must be lit; with 4 bubbles 3 must also be lit.
        return (count > m_Entities.Length / 2);
    }

    public override void ColliderEnters(PhysicsBody p)
    {
        GameObject root = p.GetRoot();

        // A soap released when it enters is ignored and stays ignored until it exits and enters
        // again pressed.
        StaticRun<Soap>(root.transform, (Soap s) => {
            if(s.IsPressed())
            {
                m_Soap.Add(s);
                RefreshInteraction();
                RefreshParticles();
            }
        } );

        StaticRun<Sponge>(root.transform, (Sponge s) => {
            if(s.IsPressed())
            {
                m_Sponge.Add(s);
                RefreshInteraction();
                RefreshParticles();
            }
        } );
    }

    protected void RefreshInteraction()
    {
        // Stopping first keeps repeated enters from stacking parallel update loops.
        if(m_UpdateCoroutine != null)
        {
            StopCoroutine(m_UpdateCoroutine);
            m_UpdateCoroutine = null;
        }

        if(m_Entities.Length == 0)
        {
            return;
        }

        // With nothing tracked, the loop stays stopped until the next enter.
        if(m_Soap.Count == 0 && m_Sponge.Count == 0)
        {
            return;
        }

        m_UpdateCoroutine = StartCoroutine(UpdateMethod());
    }

    public override void ColliderExits(PhysicsBody p)
    {
        GameObject root = p.GetRoot();

        // Removal does not check pressed, so leaving always untracks; if both sets are now empty,
        // RefreshInteraction stops the loop.
        StaticRun<Soap>(root.transform, (Soap s) => {
            m_Soap.Remove(s);
        } );

        StaticRun<Sponge>(root.transform, (Sponge s) => {
            m_Sponge.Remove(s);
        } );

        RefreshInteraction();
    }

    public void Cleaned()
    {
        RunChildsObjectScope<AchievementMarker>((AchievementMarker m) => {
            m.StartAchievement(AchievementType.SimpleAchievement, 0.5f);
        });

        this.Run<CharacterEmotions>((CharacterEmotions e) => {
            e.PlayExpressionDelayed(ExpressionType.Laugh, 1.5f, false, false);
        });
    }

    protected IEnumerator UpdateMethod()
    {
        while(true)
        {
            // Snapshot taken before this tick's changes, so Cleaned fires only on the tick that
            // puts out the last bubble.
            bool before = IsSoaped();

            // A single nearest bubble is searched across all soaps together, so at most one bubble
            // lights per tick however many soaps are inside.
            float minDist = float.MaxValue;
            Putos target1 = null;
            foreach(Soap s in m_Soap)
            {
                Vector2 soapPos = s.transform.position;
                foreach(Putos p in m_Entities)
                {
                    if(p.IsOn())
                    {
                        continue;
                    }

                    Vector2 putosPos = p.transform.position;
                    float dist = Vector2.Distance(soapPos, putosPos);

                    if(dist < minDist)
                    {
                        minDist = dist;
                        target1 = p;
                    }
                }
            }
            if(target1 != null)
            {
                target1.Active(true);
            }

            // Reset so the sponge search does not inherit the soap search's distance.
            minDist = float.MaxValue;
            Putos target2 = null;
            foreach(Sponge s in m_Sponge)
            {
                Vector2 soapPos = s.transform.position;
                foreach(Putos p in m_Entities)
                {
                    if(!p.IsOn())
                    {
                        continue;
                    }

                    Vector2 bubblePos = p.transform.position;
                    float dist = Vector2.Distance(soapPos, bubblePos);

                    if(dist < minDist)
                    {
                        minDist = dist;
                        target2 = p;
                    }
                }
            }

            if(target2 != null)
            {
                target2.Active(false);
            }

            bool after = IsSoaped();
            // Example: one lit bubble before, the sponge puts it out, after is false, so Cleaned
            // runs once; later ticks start from false and never repeat it.
            if(before && !after)
            {
                Cleaned();
            }
            // With a soap held inside, this gives up to about ten new bubbles per second.
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected bool IsSoaped()
    {
        foreach(Putos p in m_Entities)
        {
            if(p.IsOn())
            {
                return true;
            }
        }

        return false;
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Soap.Clear();
        m_Sponge.Clear();

        // Stopping all coroutines leaves the handles stale, so they are nulled and later refreshes
        // do not stop a finished coroutine.
        StopAllCoroutines();
        m_UpdateCoroutine = null;
        m_ParticlesCoroutine = null;
    }

    //-----------------------------------

    public void RefreshParticles()
    {
        // Particles are on when at least one bubble is lit.
        bool e = false;
        foreach(Putos p in m_Entities)
        {
            if(p.IsOn())
            {
                e = true;
                break;
            }
        }

        SetParticles(e);
    }

    protected void SetParticles(bool e)
    {
        // The old emitter loop is always stopped; a new one starts only when e is true.
        if(m_ParticlesCoroutine != null)
        {
            StopCoroutine(m_ParticlesCoroutine);
            m_ParticlesCoroutine = null;
        }

        if(e)
        {
            m_ParticlesCoroutine = StartCoroutine(ParticlesMethod());
        }

        // Each BubblesController child is enabled or disabled to match e.
        RunChilds<BubblesController, ObjectBase>((BubblesController b) => {
            b.Enable(e, false);
        });
    }

    protected IEnumerator ParticlesMethod()
    {
        while(true)
        {
            RunChilds<BubblesController, ObjectBase>((BubblesController b) => {
                ParticleSystem ps = b.GetComponent<ParticleSystem>();

                // Rebuilt every frame for every emitter, so it always reflects the bubbles lit
                // this frame.
                List<Vector3> positions = new List<Vector3>();

                foreach(Putos p in m_Entities)
                {
                    if(p.IsOn())
                    {
                        positions.Add(p.transform.position);
                    }
                }

                if(positions.Count > 0)
                {
                    // The int overload of Random.Range excludes its upper bound, so the index is
                    // always valid.
                    Vector3 pos = positions[Random.Range(0, positions.Count)];
                    // Each component is one of the whole numbers -1000 to 999 divided by 1000;
                    // after Normalize and scaling by 0.3 the emitter sits on a circle of radius
                    // 0.3 around the bubble, or exactly on it if both components are zero.
                    Vector3 offset = new Vector3(Random.Range(-1000, 1000) / 1000.0f,
                        Random.Range(-1000, 1000) / 1000.0f, 0.0f);
                    offset.Normalize();
                    offset = offset * 0.3f;
                    ps.transform.position = pos + offset + new Vector3(0.0f, 0.0f, -0.2f);
                }

                // Two per second for each lit bubble: 3 lit gives 6, and none gives 0.
                ps.EmitionRateOverTime(positions.Count * 2);
            });

            yield return null;
        }
    }

    //-----------------------------------

    public override void PostLoad()
    {
        base.PostLoad();
        // After loading, the bubbles' lit states may differ, so the particles are resynchronised
        // with them.
        RefreshParticles();
    }

    //-----------------------------------

    public void RemoveSingleBubbleEntityFromTop()
    {
        // Picks the lit bubble with the highest world y and puts it out; this calls neither
        // RefreshParticles nor Cleaned.
        Putos pick = null;
        float maximum = float.MinValue;

        foreach(Putos p in m_Entities)
        {
            if(p.IsOn())
            {
                float value = p.transform.position.y;
                if(value > maximum)
                {
                    pick = p;
                    maximum = value;
                }
            }
        }

        if(pick != null)
        {
            pick.Active(false);
        }
    }

    //-----------------------------------
}
