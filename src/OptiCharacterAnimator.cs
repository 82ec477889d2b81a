/*
 * Switches a character's Animator on and off using three flags: visibility, an external selector
 * and this component's own enabled state. After enabling, loading or deselection, a precount keeps
 * the animator running for some frames whatever the visibility. While the selector is on, it runs
 * at a random speed of 10 to 30 during that time. When the precount coroutine reaches zero it
 * recomputes. A static set tracks the animators that are currently running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OptiCharacterAnimator : InteractableObject
{
    static HashSet<OptiCharacterAnimator> m_Count = new HashSet<OptiCharacterAnimator>();

    [SerializeField] public CharacterAnimatorBase m_CAnimator;
    [SerializeField] public Animator m_Animator;

    protected bool m_EnabledBySelector = true;
    protected bool m_EnabledByVisual = false;
    protected bool m_EnabledByED = true;
    protected int m_Precount;
    protected int m_PrecountValue = 10;
    

    

    public void EnableBySelector(bool e)
    {
        m_EnabledBySelector = e;

        if(!e)
        {
            m_Precount = m_PrecountValue;
        }

        Refresh();
    }

    public void EnableByVusuality(bool e)
    {
        m_EnabledByVisual = e;

        Refresh();
    }

    protected void Refresh()
    {
        // Worked case: invisible but selected with a precount of 10 gives true until the countdown
        // ends, while m_EnabledByED false forces false whatever the other flags are.
        bool en = ((m_EnabledByVisual && m_EnabledBySelector && m_EnabledByED) || (m_Precount > 0)) && m_EnabledByED;

        if(en)
        {
            m_Count.Add(this);
        }
        else
        {
            m_Count.Remove(this);
        }

        EnableInternal(en);

        // Each refresh restarts the coroutine from the current m_Precount, and the active checks
        // are needed because coroutines cannot start on an inactive object.
        if(m_Precount > 0 && gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(PrecountMethod());
        }

        if(m_CAnimator != null)
        {
            if(en)
            {
                // A pending precount with the selector on runs at a random speed between 10 and
                // 30; otherwise the speed is normal.
                if(m_Precount > 0 && m_EnabledBySelector)
                {
                    m_CAnimator.SetSpeed(Random.Range(10f, 30f));
                }
                else
                {
                    m_CAnimator.SetSpeed(1f);
                }
                

            }
            else
            {
                 m_CAnimator.SetSpeed(0f);
                
            }
        }
    }

    protected void EnableInternal(bool e)
    {
        m_Animator.enabled = e;
        if(e && m_CAnimator != null)
        {
            // Switching the component off and on again triggers its OnDisable and OnEnable
            // callbacks.
            m_CAnimator.enabled = false;
            m_CAnimator.enabled = true;
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        
        m_Count.Remove(this);
        EnableInternal(true);
        m_EnabledBySelector = true;
        m_Precount = 0;

        StopAllCoroutines();
    }

    public override void PostLoad()
    {
        base.PostLoad();
        m_Precount = m_PrecountValue;
        Refresh();
    }

    protected override void OnDestroy()
    {
        m_Count.Remove(this);
    }

    protected void OnEnable()
    {
        m_EnabledByED = true;
        m_Precount = m_PrecountValue;
        Refresh();
    }

    protected void OnDisable()
    {
        m_EnabledByED = false;
        m_Precount = 0;
        Refresh();
    }

    protected IEnumerator PrecountMethod()
    {
        while(m_Precount > 0)
        {
            m_Precount--;
            yield return null;
        }
        Refresh();
    }


}
