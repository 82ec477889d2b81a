/*
 * Snapper holder whose snapped key opens two doors. A snap plays the key animation, and when it
 * finishes in the on state the doors tween open. Releasing the key tweens them closed. Opening
 * enables the destination and its colliders and disables the door bodies immediately. Closing
 * reverses this only after the doors have arrived. Each door move unpauses the looping sound and
 * plays smoke and crumbles, which stop when the doors are done. After load, the snap state sets
 * the doors, physics and animation instantly.
 */
using UnityEngine;

public class Spyna : SnapperHolder
{
    [SerializeField]
    protected Transform m_Colliders;
    [SerializeField]
    protected Transform m_WorldDestination;
    [SerializeField]
    protected GameObject m_DoorLeft;
    [SerializeField]
    protected GameObject m_DoorRight;
    [SerializeField]
    protected GameObject m_GroundParticles;
    [SerializeField]
    protected GameObject m_TopParticles;
    [SerializeField]
    protected OptiTwoStateAnimationController m_Animation;
    [SerializeField]
    protected bool m_DoorsClosed = false;

    [SerializeField]
    protected HideCandidates m_Hiddes;



    private AudioElement m_Audio;
    private ParticleSystem[] m_Smoke;
    private UITweener[] m_SmokeTweens;
    private ParticleSystem[] m_Crumbles;
    /// <summary>
    /// Local positions the doors move to when open; the closed positions are captured in Init.
    /// </summary>
    protected Vector3 m_OpenDoorsPositionL = new Vector3(-2.8f, 0.272f, 2.64f);
    protected Vector3 m_OpenDoorsPositionR = new Vector3(2.9f, 0.272f, 2.64f);
    protected Vector3 m_DoorsPositionR;
    protected Vector3 m_DoorsPositionL;

    protected override void Init()
    {
        base.Init();
        // The closed positions come from the doors' placement at init.
        m_DoorsPositionL = m_DoorLeft.transform.localPosition;
        m_DoorsPositionR = m_DoorRight.transform.localPosition;
        m_Smoke = m_GroundParticles.GetComponentsInChildren<ParticleSystem>();
        m_SmokeTweens = m_GroundParticles.GetComponentsInChildren<UITweener>();
        m_Crumbles = m_TopParticles.GetComponentsInChildren<ParticleSystem>();
        // Loop created once; OpenDoors unpauses it and DoorsDone pauses it.
        m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.GateLoop, transform, true, null);
    }

    public override void PlayEffects(Snapper snapper)
    {
        PlayDefaultSound(snapper.transform);
        m_Animation.Play(true, false);
        // The doors open only when the key animation ends, through OnKeyAnimationFinish.
        m_Animation.SetAnimationEndMethod(OnKeyAnimationFinish);
    }

    protected void OnKeyAnimationFinish(bool on)
    {
        Debug.Log("finish");
        if (on)
        {
            PlayDefaultParticles(transform);
            OpenDoors(true);
        }
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        OpenDoors(false);
        m_Animation.Play(true, true);
    }

    protected void OpenDoors(bool b)
    {
        PlayUpParticles();
        if (b)
        {
            EnablePhysics(b);
            m_DoorsClosed = false;
            // The time is three times the left door's remaining distance, so a door already partly
            // moved finishes sooner. For example, 1.5 units left gives 4.5.
            float denominator = (m_OpenDoorsPositionL - m_DoorLeft.transform.localPosition).magnitude * 3;
            // Only the left door's tween calls DoorsDone; the right door shares the same time.
            TweenAdaptive.Begin(m_DoorLeft).LocalPosition(m_OpenDoorsPositionL, denominator).FinishMethod(delegate { DoorsDone(b); }).Go();
            TweenAdaptive.Begin(m_DoorRight).LocalPosition(m_OpenDoorsPositionR, denominator).Go();
        }
        else
        {
            float denominator = (m_DoorsPositionL - m_DoorLeft.transform.localPosition).magnitude * 3;
            TweenAdaptive.Begin(m_DoorLeft).LocalPosition(m_DoorsPositionL, denominator).FinishMethod(delegate { DoorsDone(b); }).Go();
            TweenAdaptive.Begin(m_DoorRight).LocalPosition(m_DoorsPositionR, denominator).Go();
        }
        m_Audio.Pause(false);
        PlayTweens();
        PlayGroundParticles(true);
    }

	/// <summary>
	/// On closing, physics is turned off only here, after the doors arrive; opening has already
	/// turned it on in OpenDoors.
	/// </summary>
	public void DoorsDone(bool open)
    {
        if (!open)
        {
            EnablePhysics(open);
        }
        m_DoorsClosed = !open;
        m_Audio.Pause(true);
        PlayUpParticles();
        PlayGroundParticles(false);
    }

    private void PlayGroundParticles(bool b)
    {
        if (b)
        {
            foreach (ParticleSystem p in m_Smoke)
            {
                p.Play();
            }
        }
        else
        {
            foreach (ParticleSystem p in m_Smoke)
            {
                p.Stop();
            }
        }
    }
    
    private void PlayUpParticles()
    {
        foreach (ParticleSystem p in m_Crumbles)
        {
            p.Play();
        }
    }

    private void PlayTweens()
    {
        foreach (UITweener tweener in m_SmokeTweens)
        {
            tweener.Play(true);
        }
    }

    /// <summary>
    /// Enabled, the destination sits at its local origin at full scale. Disabled, it is shrunk to
    /// zero and moved 100 units along each axis. Its bodies are refreshed either way. The door
    /// bodies take the opposite state, and the colliders under m_Colliders take the same state.
    /// </summary>
    protected void EnablePhysics(bool e)
    {
        m_WorldDestination.localScale = e ? Vector3.one : Vector3.zero;
        m_WorldDestination.localPosition = e ? Vector3.zero : 100 * Vector3.one;
        m_WorldDestination.RunChilds<PhysicsBody>(delegate (PhysicsBody b)
        {
            b.Refresh();
        }, false);
        m_DoorLeft.transform.RunChilds<PhysicsBody>(delegate (PhysicsBody b)
        {
            b.EnableBy(!e, GetHashCode().ToString());
        }, false);
        m_DoorRight.transform.RunChilds<PhysicsBody>(delegate (PhysicsBody b)
        {
            b.EnableBy(!e, GetHashCode().ToString());
        }, false);
        m_Colliders.RunChilds<Collider2D>(delegate (Collider2D b)
        {
            b.enabled = e;
        }, false);
    }

    /// <summary>
    /// Stops any running door tweens and places both doors at the open or closed positions without
    /// effects.
    /// </summary>
    protected void InstantOpenVisual(bool b)
    {
        TweenAdaptive.Begin(m_DoorLeft).Stop();
        TweenAdaptive.Begin(m_DoorRight).Stop();
        if (b)
        {
            m_DoorLeft.transform.localPosition = m_OpenDoorsPositionL;
            m_DoorRight.transform.localPosition = m_OpenDoorsPositionR;
        }
        else
        {
            m_DoorLeft.transform.localPosition = m_DoorsPositionL;
            m_DoorRight.transform.localPosition = m_DoorsPositionR;
        }
    }

    /// <summary>
    /// Only silences the loop and the smoke; door positions and physics keep their current state.
    /// </summary>
    public override void ResetState()
    {
        m_Audio.Pause(true);
        PlayGroundParticles(false);
    }

    public bool IsDoorClosed()
    {
        return m_DoorsClosed;
    }

    public override void PostLoad()
    {
        base.PostLoad();
        // With a key snapped, the doors load open with physics on; without one, they load closed.
        var s = GetAnySnappedSnapper();
        bool b = s != null;
        EnablePhysics(b);
        InstantOpenVisual(b);
        m_Animation.Play(!b, true);
        m_DoorsClosed = !b;
    }
}
