/*
 * Drives a ship's sails, anchor, sounds and sailing state, and starts the SailOut and SailIn
 * placement models on its ShipDynamicBehaviourModel. The moving models call Sailing every frame
 * with the distance from home. That call drops the anchor and furls the sails near home and does
 * the reverse when away. m_InThisWorld records whether the last request was to sail in or out.
 * PostLoad uses it to restore the sails and anchor silently before a fast sail-in.
 */
using UnityEngine;

public class ShipMoving : InteractableObject
{
    [SerializeField] protected OptiTwoStateAnimationController m_Sails;
    [SerializeField] protected OptiTwoStateAnimationController m_Anchor;
    [SerializeField] protected Transform m_SailsOff;
    [SerializeField] protected Transform m_SailsOn;

    protected bool m_InThisWorld;
    protected Vector3 m_InitialPosition;
    protected float m_Dragged;
    protected bool m_SailedAway;
    protected float m_Speed;
    protected bool m_SailsOnStatus;

    protected AudioElement m_AnchorAudio;
    protected override void Init()
    {
        base.Init();
        m_InitialPosition = transform.position;
    }

    protected void SetSails(bool on, bool silent)
    {
        m_Sails.Play(on, silent);

        // The sound plays only on an actual state change, so calling this every frame from Sailing
        // stays quiet.
        if (!silent && on != m_SailsOnStatus)
        {
            SoundManager.Instance.CreateAudio(on ? CastleSounds.Floor1.SailDown : CastleSounds.Floor1.SailUp, 0, false, transform);
        }
        
        // The hash code makes the enable keys unique to this ship instance.
        StaticRunChilds<PhysicsBody>(m_SailsOff, b => b.EnableBy(!on, "SailOut" + GetHashCode()), false);
        StaticRunChilds<PhysicsBody>(m_SailsOn, b => b.EnableBy(on, "SailOn" + GetHashCode()), false);
        m_SailsOnStatus = on;
    }

    public void Sailing(float dif)
    {
        // At exactly 0.031 both tests fail, so the anchor is raised and the sails are furled.
        OnAnchor(dif < 0.031f, false);
        SetSails(dif > 0.031f, false);
    }

    public void SailOut()
    {
        // Inputs are turned off here and are not turned back on anywhere in this class.
        InputProcess.Instance.EnableInputs(false);
        m_InThisWorld = false;
        Run<ShipDynamicBehaviourModel>(b =>
        {
            b.UnLockForced();
            b.CreatePlacementModel("SailOut", string.Empty);
        });
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        SailIn(false);
    }

    public void SailIn(bool fast)
    {
        m_InThisWorld = true;
        Run<ShipDynamicBehaviourModel>(b =>
        {
            b.UnLockForced();
            b.CreatePlacementModel("SailIn", string.Empty, new ShipSailInPlacementModelParams(fast));
        });
    }

    public override void PostLoad()
    {
        base.PostLoad();
        transform.position = m_InitialPosition;
        // The sails are set on when the ship was out and off when it was home, and the anchor does
        // the opposite.
        SetSails(!m_InThisWorld, true);
        OnAnchor(m_InThisWorld, true);
        SailIn(true);
    }

    public void OnSignPost()
    {
        if (!m_InThisWorld)
        {
            SailIn(false);
            return;
        }

        SailOut();
    }

    public void OnAnchor(bool on, bool silent)
    {
        if (m_Anchor.GetLastState() != on && !silent)
        {
            if (m_AnchorAudio != null)
            {
                m_AnchorAudio.Stop();
            }
            // Any earlier anchor sound is stopped so that two anchor sounds never overlap.
            m_AnchorAudio = SoundManager.Instance.CreateAudio(on ? CastleSounds.Floor1.AnchorDown : CastleSounds.Floor1.AnchorUp, 0, false, transform);
        }
        m_Anchor.Play(on, false);
        
    }

    public void OnAnchor()
    {
        bool on = !m_Anchor.GetLastState();
        OnAnchor(on, false);
    }

    public void OnSails()
    {
        SetSails(!m_Sails.GetLastState(), false);
    }

    public void SelectIsland()
    {
        Debug.Log("Select island");
    }

    public void InitialSaleIn()
    {
        // A direction of 1 offsets the ship by -10 in x. A parent StaticPosition is moved through
        // its game position so that hub ordering is kept. The fast SailIn then snaps the ship to
        // its out point if it is more than 0.05 from home.
        Vector3 diff = new Vector3(-10 * GetComponent<ShipDirection>().GetDirection(), 0, 0);
        StaticPosition sp = transform.parent.GetComponent<StaticPosition>();
        if (sp != null)
        {
            sp.SetGamePosition(sp.GetGamePosition() + diff);
        }
        else
        {
            transform.position = m_InitialPosition + diff;
        }
        SailIn(true);
    }
}
