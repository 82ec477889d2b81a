/*
 * Lets a hen hatch eggs. Eggs tagged HatchableEgg that are pressed while over the hen are tracked
 * in m_Egg and set the EggOverHen animator flag. Releasing such an egg while no egg is active
 * parents it to the Hatcher, tweens it into place, triggers Hatch and stops the idle cluck and
 * blink coroutines. Later, the egg's ObjectInstanceCreator builds the character in its place. This
 * happens after a delay through BuildCharacterMethod, or at once on save or enable; it clears
 * m_ActiveEgg and restarts idle behaviour. While an egg is active, presses and new releases are
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HatchingHen : InteractableObject
{
    [SerializeField]
    protected StaticHint m_Hint;


    /// <summary>
    /// Egg currently hatching; null means the hen is free to accept a new egg.
    /// </summary>
    private Transform m_ActiveEgg;
    public Animator[] m_AnimatorsCurtains;
    private Animator m_Animator;
    private Transform m_RollStart;
    private Transform m_RollEnd;
    private Transform m_Hatcher;
    /// <summary>
    /// Eggs that entered while pressed and have not exited yet.
    /// </summary>
    private List<Transform> m_Egg = new List<Transform>();
    /// <summary>
    /// Number of the next hatcher roll animation, cycling from 1 to 4.
    /// </summary>
    private int m_RollAnimCounter = 1;
    protected override void Init()
    {
        base.Init();
        m_Animator = GetComponent<Animator>();
        m_RollStart = transform.Find("RollStart");
        m_RollEnd = transform.Find("RollEnd");
        m_Hatcher = transform.Find("Hatcher");
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // Presses do nothing while an egg is hatching.
        if (m_ActiveEgg == null)
        {
            base.ActionDown(mousePosition, index);
            Run<HatchEmotions>(delegate (HatchEmotions e)
            {
                e.PlayExpression(ExpressionType.Wow, false, false);
            });
            m_Animator.SetTrigger("Clicked");
            m_Hint.StartHint();
        }
    }


    public override void ColliderEnters(PhysicsBody p)
    {
        GameObject gb = p.GetRoot();
        // Only an egg that is pressed at the moment it enters is tracked.
        if (gb.CompareTag("HatchableEgg") && gb.GetComponent<DynamicObject>().IsPressed())
        {
            m_Egg.Add(gb.transform);
            RefreshEnters();
        }
    }

    protected void RefreshEnters()
    {
        // EggOverHen is updated only while no egg is hatching; during a hatch, RollDownEgg clears
        // it.
        if (m_ActiveEgg == null)
        {
            if (m_Egg.Count > 0)
            {
                m_Animator.SetBool("EggOverHen", true);
                Run<HatchEmotions>(delegate (HatchEmotions e)
                {
                    e.PlayExpression(ExpressionType.Wow,false, false);
                });
            }
            else
            {
                m_Animator.SetBool("EggOverHen", false);
            }
        }
    }

    public override void ColliderExits(PhysicsBody p)
    {
        GameObject gb = p.GetRoot();
        if (gb.CompareTag("HatchableEgg"))
        {
            // Refreshes only if the egg was actually tracked, so untracked eggs leaving change
            // nothing.
            if (m_Egg.Remove(gb.transform))
            {
                RefreshEnters();
            }
        }
    }

    public override void ColliderInteractsOnActionUp(PhysicsBody p, bool pInitiator)
    {
        if (m_ActiveEgg == null)
        {
            GameObject gb = p.GetRoot();
            // Only an egg that entered while pressed can be hatched on release.
            if (m_Egg.Contains(gb.transform))
            {
                // Stops the idle cluck and blink coroutines for the hatch;
                // BuildCharacterIfInProgress restarts them.
                AutoBehaviouEnable(false);
                gb.transform.parent = m_Hatcher;
                SoundManager.Instance.CreateAudio(CastleSounds.Floor1.HenActivate, 0, false, transform, true);
                // Moves the egg to the Hatcher's local origin over 0.3.
                TweenAdaptive.Begin(gb).Stop().LocalPosition(0 * Vector3.one, 0.3f).FinishMethod(null).Go();
                m_Animator.SetTrigger("Hatch");
                m_ActiveEgg = gb.transform;
                if (m_Hint != null)
                {
                    m_Hint.Forget();
                }

                HintsManager.Instance.FinalizeKey("EggDynamic");
            }
        }
    }

    public void AnimateMouth()
    {
        m_Animator.SetTrigger("Cluck");
    }

    public void PlayCurtainAnimation()
    {
        foreach (Animator a in m_AnimatorsCurtains)
        {
            a.SetTrigger("ToggleCurtains");
        }
    }
    
    /// <summary>
    /// Removes the active egg from the overlap list but keeps m_ActiveEgg set.
    /// </summary>
    public void FreeCurrentEggReference()
    {
        if (m_ActiveEgg != null)
        {
            m_Egg.Remove(m_ActiveEgg);
        }
    }

    public void RollDownEgg()
    {
        m_Animator.SetBool("EggOverHen", false);
        if (m_ActiveEgg != null)
        {
            SoundManager.Instance.CreateAudio(CastleSounds.Floor1.EggHatch, 0, false, transform, true);
            // Fires Move1, Move2, Move3 and Move4 in turn; after Move4 the counter wraps back to
            // 1.
            m_Hatcher.GetComponent<Animator>().SetTrigger("Move" + m_RollAnimCounter);
            m_RollAnimCounter++;
            if (m_RollAnimCounter > 4)
            {
                m_RollAnimCounter = 1;
            }
        }
    }

    protected void AutoBehaviouEnable(bool e)
    {
        StopAllCoroutines();
        if (e)
        {
            StartCoroutine(Cluck());
            StartCoroutine(Blink());
        }
    }

    IEnumerator Cluck()
    {
        while (true)
        {
            int t = UnityEngine.Random.Range(8, 16);
            yield return new WaitForSeconds(t);
            Run<HatchEmotions>(delegate (HatchEmotions e)
            {
                e.PlayExpression(ExpressionType.Wow, false, false);
            } );
        }
    }

    IEnumerator Blink()
    {
        while (true)
        {
            int t = UnityEngine.Random.Range(4, 8);
            yield return new WaitForSeconds(t);
            m_Animator.Play("Blink", 2, 0);
        }
    }

    /// <summary>
    /// Unparents the egg, restarts the given animator at Idle and waits 0.75 seconds before
    /// building. If the egg was already built during the wait, c is null and no achievement starts.
    /// </summary>
    public IEnumerator BuildCharacterMethod(Animator animator)
    {
        if (m_ActiveEgg != null)
        {
            m_ActiveEgg.transform.parent = null;
            animator.Play("Idle", 0, 0);
            yield return new WaitForSeconds(0.75f);
            GameObject c = BuildCharacterIfInProgress(false);
            if (c != null)
            {
                c.transform.RunChilds<AchievementMarker>(delegate (AchievementMarker m)
                {
                    m.StartAchievement(AchievementType.CharacterCreation,0);
                },false);
            }
        }
    }

    /// <summary>
    /// Replaces the active egg with the object its creator makes, at the egg's position with zero
    /// rotation and zero scale, then starts a PostDrag placement on each behaviour model. With
    /// silent set, each placement is finalized at once. Returns null when no egg is hatching.
    /// </summary>
    public GameObject BuildCharacterIfInProgress(bool silent)
    {
        if (m_ActiveEgg != null)
        {
            GameObject c = m_ActiveEgg.GetComponent<ObjectInstanceCreator>().CreateObject();
            c.transform.position = m_ActiveEgg.position;
            c.transform.localEulerAngles = Vector3.zero;
            c.transform.localScale = Vector3.zero;
            c.transform.RunChilds<BehaviourModelBase>(delegate (BehaviourModelBase b)
            {
                PlacementModelBase p = b.CreatePlacementModel("PostDrag", string.Empty);
                if (silent)
                {
                    p.InstantFinalization();
                }
            }, false);

            // Clearing m_ActiveEgg re-opens the hen to presses and new eggs, so RefreshEnters can
            // update EggOverHen again.
            GameObjectHelper.Destroy(m_ActiveEgg.gameObject);
            m_ActiveEgg = null;

            RefreshEnters();
            AutoBehaviouEnable(true);
            return c;
        }
        return null;
    }

    public override void PreSave()
    {
        // Completes any hatch in progress silently, so the saved state holds the character rather
        // than the egg.
        BuildCharacterIfInProgress(true);
    }

    protected void OnEnable()
    {
        // A hatch interrupted by disabling the hen completes immediately when the hen is enabled
        // again.
        BuildCharacterIfInProgress(true);
    }

    public override void ResetState()
    {
        base.ResetState();
        AutoBehaviouEnable(true);
    }
}
