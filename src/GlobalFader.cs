/*
 * Fades an overlay in or out by tinting the MeshRenderer materials under m_Fader, through
 * StaticRunChilds, with white at the current alpha. The fader object is deactivated once alpha is
 * effectively zero. FadeIn and FadeOut only set the direction and callback. Update then waits two
 * frames, moves alpha by 1.5 per second and fires the callback once the target is reached.
 */
using UnityEngine;

public class GlobalFader : AdvancedMonoBehaviour
{
    public static GlobalFader Instance;   
    [SerializeField]
    protected Transform m_Fader;
    [SerializeField]
    protected bool m_InitialyVisible;
    [SerializeField]
    protected GameObject[] m_Logo;
    protected float m_Alpha;
    protected int m_Direction;
    protected UITweener.OnFinished m_Action;
    protected int m_Wait;

    protected virtual void Awake()
    {
        InstanceStart<GlobalFader>(ref Instance);
        m_Alpha = m_InitialyVisible ? 1 : 0;
        SetAlpha(m_Alpha);
    }

    protected virtual void OnDestroy()
    {
        InstanceStop<GlobalFader>(ref Instance);
    }


    protected void SetAlpha(float a)
    {
        a = Mathf.Clamp(a, 0, 1);
        var color = new Color(1, 1, 1, a);
        StaticRunChilds<MeshRenderer>(m_Fader, delegate(MeshRenderer r)
        {
            var mat = r.material;
            if (mat != null)
            {
                mat.color = color;
            }
        }, false);
        m_Fader.gameObject.SetActive(a > 0.0001f);
    }

    public virtual void FadeIn(UITweener.OnFinished action, bool logo = false)
    {
        m_Direction = 1;
        // The two-frame wait delays the first alpha change. A new call during a fade replaces the
        // pending callback without running it.
        m_Wait = 2;
        m_Action = action;
        foreach (var g in m_Logo)
        {
            g.SetActive(logo);
        }
    }

    public virtual void FadeOut(UITweener.OnFinished action = null)
    {
        m_Direction = -1;
        m_Wait = 2;
        m_Action = action;
    }

    protected void Update()
    {
        if (m_Direction != 0)
        {
            if (m_Wait > 0)
            {
                m_Wait--;
            }
            else
            {
                var p = m_Alpha;
                m_Alpha += m_Direction * Time.deltaTime * 1.5f;
                SetAlpha(m_Alpha);
                // m_Alpha itself is not clamped, so completion needs alpha to be at or past the
                // limit both before and after this step. For example, 0.99 steps to 1.02 without
                // finishing, and the next frame finishes and snaps it back to 1.
                if (m_Direction > 0 && p >= 1 && m_Alpha >= 1)
                {
                    m_Alpha = 1;
                    m_Direction = 0;
                    // The callback is cleared before it runs, so it may start another fade with
                    // its own callback.
                    var cb = m_Action;
                    m_Action = null;
                    if (cb != null)
                    {
                        cb();
                    }
                }
                if (m_Direction < 0 && p <= 0 && m_Alpha <= 0)
                {
                    m_Alpha = 0;
                    m_Direction = 0;
                    var cb = m_Action;
                    m_Action = null;
                    if (cb != null)
                    {
                        cb();
                    }
                }
            }
        }
    }

    /// <summary>
    /// True while alpha is above 0.0001, since SetAlpha deactivates the fader below that.
    /// </summary>
    public bool IsOn()
    {
        return m_Fader.gameObject.activeSelf;
    }
}
