/*
 * A single bubble sprite that is either on or off. Active sets targets and starts coroutines that
 * ease alpha between 0 and 255 at 300 per second and scale between 0.5 and 1 at 0.7 per second.
 * Turning a bubble on also starts a random 42 to 64 second timer, which turns it off again and
 * asks the parent BubblesEffect to refresh particles. Unity stops coroutines while the object is
 * disabled, so OnEnable snaps alpha and scale to their targets and restarts the timer if the
 * bubble is on.
 */
using System.Collections;
using UnityEngine;

public class Putos : InteractableObject
{
    [SerializeField]
    protected float m_ScaleMul = 1.0f;

    protected float m_Scale;
    protected float m_ScaleTarget;

    protected float m_Alpha;
    protected float m_AlphaTarget;

    protected Color32 m_Color = Color.white;

    protected bool m_On = false;

    protected SpriteRenderer m_Sprite;
    protected BubblesEffect m_Parent;

    public override void Start()
    {
        m_Sprite = GetComponent<SpriteRenderer>();
        // InitialValues calls SetAlpha, which writes to m_Sprite, so the sprite has to be fetched
        // first.
        InitialValues();
    }

    protected void InitialValues()
    {
        SetAlpha(0);
        m_Alpha = m_AlphaTarget = 0.0f;
        SetScale(0.5f);
        m_Scale = m_ScaleTarget = 0.5f;
        m_On = false;
    }

    public void SetParent(BubblesEffect p)
    {
        m_Parent = p;
    }

    protected void OnEnable()
    {
        // Unity calls OnEnable before Start, so on the first enable m_Sprite is still null and
        // this block is skipped.
        if(m_Sprite != null)
        {
            m_Alpha = m_AlphaTarget;
            SetAlpha((byte)(m_Alpha + 0.5f));

            m_Scale = m_ScaleTarget;
            SetScale(m_Scale);

            if(m_On)
            {
                StartCoroutine(AutoUpdateMethod());
            }
        }
    }

    public void Active(bool on)
    {
        if(m_On != on)
        {
            // Stops any running fades and any pending auto-off timer, so turning a bubble off
            // cancels its timer and turning it on restarts the timer.
            StopAllCoroutines();

            m_AlphaTarget = (on) ? 255.0f : 0.0f;
            m_ScaleTarget = (on) ? 1.0f : 0.5f;
            
            StartCoroutine(ScaleMethod());
            StartCoroutine(AlphaMethod());
            if(on)
            {
                StartCoroutine(AutoUpdateMethod());
            }

            m_On = on;
        }
    }

    protected IEnumerator AutoUpdateMethod()
    {
        // The int overload excludes 65, so the delay is a whole number of seconds from 42 to 64.
        yield return new WaitForSeconds(Random.Range(42, 65));
        Active(false);
        // The parent is set only through SetParent; a null parent skips the particle refresh.
        m_Parent?.RefreshParticles();
    }

    protected IEnumerator AlphaMethod()
    {
        while(true)
        {
            if(m_Alpha == m_AlphaTarget)
            {
                break;
            }
            // A full fade from 0 to 255 takes about 0.85 s; the scale change from 0.5 to 1 takes
            // about 0.71 s.
            m_Alpha = Mathf.MoveTowards(m_Alpha, m_AlphaTarget, 300.0f * Time.deltaTime);
            // Adding 0.5 before the byte cast rounds to the nearest value.
            SetAlpha((byte)(m_Alpha + 0.5f));
            yield return null;
        }
    }

    protected IEnumerator ScaleMethod()
    {
        while(true)
        {
            if(m_Scale == m_ScaleTarget)
            {
                break;
            }
            m_Scale = Mathf.MoveTowards(m_Scale, m_ScaleTarget, 0.7f * Time.deltaTime);
            SetScale(m_Scale);
            yield return null;
        }
    }

    protected void SetAlpha(byte a)
    {
        // Caps opacity at 85 percent: 255 becomes 216 after truncation, and 1 becomes 0.
        a = (byte)(0.85f * a);
        m_Color.a = a;
        m_Sprite.color = m_Color;

        // The renderer is turned off whenever the scaled alpha is 0, including the lowest faded
        // values.
        m_Sprite.enabled = (a > 0);
    }

    protected void SetScale(float s)
    {
        this.transform.localScale = new Vector3(s * m_ScaleMul, s * m_ScaleMul, 1.0f);
    }

    public bool IsOn()
    {
        return m_On;
    }

    public override void ResetState()
    {
        StopAllCoroutines();
        // Snaps the bubble to off with no fade and cancels its timer.
        InitialValues();
    }
}
