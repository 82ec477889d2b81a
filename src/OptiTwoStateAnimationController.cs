/*
 * Drives a legacy Animation clip by hand between two end states: false is time 0 and true is the
 * clip end. Play either jumps straight to an end or steps the clip time by deltaTime each frame.
 * During a run it reports progress 0..1 to the process callback and repeats each report at the end
 * of the frame. When the run finishes it disables the Animation and calls the end callback with
 * the reached state. Re-enabling the object snaps it to the last requested state.
 */
using System.Collections;
using UnityEngine;

public class OptiTwoStateAnimationController : OptiAnimationBase
{
    [SerializeField] protected Animation m_Animation;

    protected float m_Time;
    protected float m_Direction;
    protected bool m_MentDirection;
    protected OptiTwoStateAnimationDelegate m_Method;
    protected OptiTwoStateAnimationProcessDelegate m_PMethod;

    protected void Start()
	{
        string animation = m_Animation.clip.name;
        m_Animation[animation].speed = 0f;
    }

    protected void OnEnable()
    {
       Play(m_MentDirection, true);
    }

    public void Play(bool direction, bool fast)
    {

        // A request for the state already requested is ignored unless fast is set, and a non-fast
        // call reverses a run in progress from its current time.
        if(m_MentDirection != direction || fast)
        {
            
            m_Animation.enabled = true;
            
            StopAllCoroutines();
            
            string animation = m_Animation.clip.name;
            m_Animation[animation].speed = 0f;

            if(fast)
            {
                // Jumps to 99.9% of the clip length or to the start.
                m_Animation[animation].time = direction ? m_Animation[animation].length * 0.999f : 0f;
                

                float fac = direction ? 1f : 0f;

                if(m_PMethod != null) m_PMethod(fac);

                StartCoroutine(RefreshProcessMethod(fac));
                StartCoroutine(StopAnimation());
            }
            else
            {
                m_Direction = direction ? 1f : -1f;
   
                StartCoroutine(TimeMethod());
            }



            m_MentDirection = direction;
        }
    }

    public void SetAnimationEndMethod(OptiTwoStateAnimationDelegate d)
    {
        m_Method = d;
    }

    public void SetAnimationProcessMethod(OptiTwoStateAnimationProcessDelegate d)
    {
        m_PMethod = d;
    }

    public IEnumerator TimeMethod()
    {
        while(true)
        {

            string animation = m_Animation.clip.name;
            // Example: with length 1 s, time 0.99, deltaTime 0.02 and direction forward, time
            // becomes 1.01, which is above 0.9999, so it clamps to 0.9999, reports 1 and exits
            // after this step.
            float length = m_Animation[animation].length * 0.9999f;
            float time = m_Animation[animation].time;
        
            time += Time.deltaTime * m_Direction;

            bool exit = time < 0f || time > length;

            time = Mathf.Clamp(time, 0f, length);
   

            m_Animation[animation].time = time;
            float fac = time / length;

            if(m_PMethod != null) m_PMethod(fac);

            // Each step also queues an end-of-frame repeat of the callback with the same value.
            StartCoroutine(RefreshProcessMethod(fac));

            if(exit) break;

            yield return null;
            
   
            
        }

        yield return new WaitForEndOfFrame();

        m_Animation.enabled = false;
        
        if(m_Method != null) m_Method(m_MentDirection);


        
    }

    public IEnumerator StopAnimation()
    {
        yield return new WaitForEndOfFrame();

        m_Animation.enabled = false;
    }

    protected IEnumerator RefreshProcessMethod(float f)
    {
        yield return new WaitForEndOfFrame();

        if(m_PMethod != null) m_PMethod(f);
    }

    public bool GetLastState()
    {
        return m_MentDirection;
    }
}
