/*
 * A horizontally scrolling closet. Buttons register signed directions under their own keys, Update
 * eases a velocity toward their sum, and Displace moves the scroll transform within a clamped
 * range, refreshing the clip container. Hitting an end while one button is held cancels scrolling
 * and plays a bounce. Only the offset is saved: ApplyState stores it and PostLoad applies it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Closet: InteractableObject
{
    [SerializeField] protected Transform m_LeftBottom;
    [SerializeField] protected Transform m_RightTop;
    [SerializeField] protected Transform m_Left;
    [SerializeField] protected Transform m_Right;
    [SerializeField] protected float m_ScrollSpeed;
    [SerializeField] protected Transform m_ScrollTransform;
    [SerializeField] protected CameraClipContainer m_ClipContainer;
    [SerializeField] protected Transform m_HidersTransform;
    [SerializeField] protected int m_ClosetHidersCount = 10000;

    protected HashSet<int> m_Hiders = new HashSet<int>();
    protected float m_WindowWidth;
    protected float m_Width;
    /// <summary>
    /// This is the offset from the start position, kept in [m_WindowWidth - m_Width, 0]; with a
    /// window of 4 and content of 10 it runs from -6 to 0.
    /// </summary>
    protected float m_Position;
    protected Vector3 m_ScrollTransformPosition;
    protected Vector3 m_ScrollTransformLocalPosition;
    protected bool m_ScrollAnimate;
    protected float m_ScrollDirection;
    protected float m_CurscrollDirection;
    protected Dictionary<int, float> m_Scrolls = new Dictionary<int, float>();
    protected AudioElement m_Audio;
    protected bool m_ButtonScrollingEnabled = true;

    protected override void Init()
    {
        m_WindowWidth = m_RightTop.position.x - m_LeftBottom.position.x;
        m_Width = m_Right.position.x - m_Left.position.x;
        m_ScrollTransformPosition = m_ScrollTransform.position;
        Vector3 left = m_Left.position;
        float d = m_ScrollTransformPosition.x - left.x;
        // Together the two subtractions set x to m_LeftBottom.x. For example, with scroll x 5,
        // m_Left x 3 and m_LeftBottom x 1, d is 2 and 5 - 2 - 2 = 1. This is the base for offset
        // 0.
        m_ScrollTransformPosition.x -= left.x - m_LeftBottom.position.x;
        m_ScrollTransformPosition.x -= d;
        m_ScrollTransform.position = m_ScrollTransformPosition;
        m_ScrollTransformLocalPosition = m_ScrollTransform.localPosition;
        m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.ClosetScroll, transform);
    }

    protected void Displace(float displace)
    {
        // A bounce needs exactly one held button and an unclamped target past the end being
        // scrolled toward: a positive direction past 0, or a negative one below the lower limit.
        if (m_Scrolls.Count == 1) {
            float pos = m_Position + displace;

            if (pos > 0 && m_ScrollDirection > 0) {
                EdgeEffect(true);
            }
            else if (pos < m_WindowWidth - m_Width && m_ScrollDirection < 0) {
                EdgeEffect(false);             
            }
        }

        m_Position = Mathf.Clamp(m_Position + displace, m_WindowWidth - m_Width, 0);
        Vector3 p = m_ScrollTransformPosition;
        p.x += m_Position;
        m_ScrollTransform.position = p;
        m_ClipContainer.Refresh();
    }

    protected void EdgeEffect(bool left)
    {
        // Clearing every direction stops scrolling at once; a button still held restarts it only
        // through a new StartScroll, and its later StopScroll finds nothing to remove.
        m_Scrolls.Clear();
        m_ScrollAnimate = false;
        m_Audio.Pause(true);
        m_CurscrollDirection = 0;

        Vector3 p1 = m_ScrollTransformLocalPosition;
        Vector3 p2 = p1;

        // The bounce goes 0.5 local units past the reached end and back, 0.2 s each way; the right
        // end sits at base + m_WindowWidth - m_Width.
        if (!left) {
            p1.x = p2.x = p1.x + m_WindowWidth - m_Width;
            p2.x -= .5f;
        } else {
            p2.x += .5f;
        }

        TweenAdaptive.Begin(m_ScrollTransform.gameObject).LocalPosition(p2, .2f).FinishMethod(() => {
            TweenAdaptive.Begin(m_ScrollTransform.gameObject).LocalPosition(p1, .2f).Go();
        }).Go();

        SoundManager.Instance.CreateAudio(CastleSounds.DrawerClose, 0, false, transform);
    }

    public void StartScroll(float direction, int hash)
    {
        m_Scrolls[hash] = direction;
        m_ScrollAnimate = true;
        CalcScrollDirection();
        m_Audio.Pause(false);
    }

    public void StopScroll(float direction, int hash)
    {
        m_Scrolls.Remove(hash);
        CalcScrollDirection();
        m_Audio.Pause(true);
    }

    protected void CalcScrollDirection()
    {
        m_ScrollDirection = 0;

        foreach (float v in m_Scrolls.Values) {
            m_ScrollDirection += v;
        }
    }

    private void RefreshColliders()
    {
        RunChilds <PhysicsBody> (b => { b.Refresh(); });
    }

    protected void Update()
    {
        if (m_ScrollAnimate) {
            // Held buttons move the velocity toward the summed direction at 2 per second; with no
            // buttons, or with button scrolling disabled, it decays at 3 per second and animation
            // stops below 0.001.
            if (m_Scrolls.Count > 0 && m_ButtonScrollingEnabled) {
                m_CurscrollDirection = Mathf.MoveTowards(m_CurscrollDirection, m_ScrollDirection, Time.deltaTime * 2);
                RefreshColliders();
            } else {
                m_CurscrollDirection = Mathf.MoveTowards(m_CurscrollDirection, 0, 3 * Time.deltaTime);
                RefreshColliders();

                if (Mathf.Abs(m_CurscrollDirection) < .001f) {
                    m_ScrollAnimate = false;
                }
            }

            // The offset changes each frame by m_ScrollSpeed times the current velocity.
            Displace(m_ScrollSpeed * m_CurscrollDirection);
        }
    }

    public override StateMicroSaveData GetState()
    {
        FloatMicroSaveData d = new FloatMicroSaveData();
        d.ValueF = m_Position;
        return d;
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        FloatMicroSaveData d = (FloatMicroSaveData)data;
        m_Position = d.ValueF;
    }

    public override void PostLoad()
    {
        // Displace(0) clamps the loaded m_Position and pushes it to the transform and clip
        // container.
        Displace(0);
        RefreshColliders();
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Hiders.Clear();
    }

    public void AddHider(int h, bool a)
    {
        if (a) {
            m_Hiders.Add(h);
        }
        else {
            m_Hiders.Remove(h);
        }

        // The transform is hidden once the number of distinct ids reaches m_ClosetHidersCount; the
        // set ignores duplicate adds.
        bool dc = m_Hiders.Count >= m_ClosetHidersCount;
        m_HidersTransform.localScale = dc ? Vector3.zero : Vector3.one;
        m_ClipContainer.Refresh();
    }

    public void ButtonScrollingEnabled(bool b)
    {
        m_ButtonScrollingEnabled = b;
    }
}
