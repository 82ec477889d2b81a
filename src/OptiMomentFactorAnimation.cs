/*
 * Poses a legacy Animation clip at a fixed fraction of its length. The clip speed is zeroed on
 * Awake. SetF samples the clip at that fraction, and the Animation component is turned off again
 * at the end of that frame. Re-enabling repeats the last fraction.
 */
using System.Collections;
using UnityEngine;

public class OptiMomentFactorAnimation : OptiAnimationBase
{
    [SerializeField] protected Animation m_Animation;
    protected float m_LengthMul = 0.999f;
    protected float m_F;

    protected void Awake()
    {
        string animation = m_Animation.clip.name;
        m_Animation[animation].speed = 0f;
        m_Animation.enabled = false;
    }

    public float GetF()
    {
        return m_F;
    }

    public void SetF(float f)
    {
        StopAllCoroutines();
        m_F = f;
        
        m_Animation.enabled = true;
        
        m_Animation.Play();
        
        string animation = m_Animation.clip.name;
        // m_LengthMul keeps f = 1 just short of the clip end, e.g. a 2 s clip is placed at 1.998
        // s.
        m_Animation[animation].time = m_LengthMul * m_Animation[animation].length * f;
        
        StartCoroutine(WaitDisable());
    }

    protected void OnEnable()
    {
        SetF(m_F);
    }

    protected IEnumerator WaitDisable()
    {
        yield return new WaitForEndOfFrame();
        m_Animation.enabled = false;
    }

}
