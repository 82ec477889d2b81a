/*
 * Holder that runs a chamber door. A snapped object gets a short nudge, then the door slides up;
 * releasing slides the door back down. While something is snapped, the chamber floor and its child
 * colliders are on, except MetalStackSH pieces marked m_InMiddle. The snapped object's collider
 * stays off during the nudge and the door's travel, and comes back on when the door finishes
 * opening.
 */
using UnityEngine;

public class SpynaMiegamojo : SnapperHolder
{
    private TweenLocalPosition m_Tw;
    public GameObject m_Door;
    public ParticleSystem m_TopParticles;
    public ParticleSystem m_BotParticles;
    public bool m_DoorClosed = true;
    private AudioElement m_Audio;
    public Collider2D m_ChamberFloor;

    public override void Snap(Snapper snapper)
    {
        // Turned off before the base snap so the object can't be grabbed mid-snap. OnDoorsOpened
        // turns it back on when the door finishes opening.
        snapper.GetComponent<Collider2D>().enabled = false;
        base.Snap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        // Cleared at once on snap, although the door only starts rising after the nudge.
        m_DoorClosed = false;

        GetSnappedSnappers()[0].GetComponent<Collider2D>().enabled = false;
        m_ChamberFloor.enabled = true;
        ToggleColliders(true);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        ToggleDoor(false);
        m_ChamberFloor.enabled = false;
        ToggleColliders(false);
    }

    public override void PlayEffects(Snapper snapper)
    {
        base.PlayEffects(snapper);

        var initPos = GetSnappedSnappers()[0].transform.position;
        var dest = initPos;
        dest.x = initPos.x + 0.2f;

        // Moves the snapped object from 0.2 units right of its position back to that position over
        // 0.6 s. The door opens only when this finishes.
        TweenPosition.Begin(GetSnappedSnappers()[0].gameObject, 0.6f, dest, initPos, onFinished: () =>
        {
            ToggleDoor(true);

        }, UITweener.Method.EaseInOut);
    }

    public void ToggleDoor(bool open)
    {
        // The door rests at local origin when closed and 3.35 units up when open. Each move takes
        // 3 s.
        Vector3 pos = new Vector3(0, 0, 0);
        Vector3 pos2 = new Vector3(0, 3.35f, 0);
        // A looping gate sound is created for a move and destroyed when the move completes.
        if (m_Audio == null)
        {
            m_Audio = SoundManager.Instance.CreateAudio(CastleSounds.GateLoop, 0, true, transform);
        }
        if (open)
        {
            TweenLocalPosition.Begin(m_Door, 3, pos2, OnDoorsOpened, UITweener.Method.EaseInOut);
        }
        else
        {
            TweenLocalPosition.Begin(m_Door, 3, pos, OnDoorsClosed, UITweener.Method.EaseInOut);
        }
    }
    private void OnDoorsClosed()
    {
        m_DoorClosed = true;
        SoundManager.Instance.CreateAudio(CastleSounds.GateClose);
        m_BotParticles.Play();
        m_Audio?.Stop();
        m_Audio = null;
    }
    private void OnDoorsOpened()
    {
        AnalyticsManager.Instance.SingleTimeObject("Fairy_doors_opened");
        SoundManager.Instance.CreateAudio(CastleSounds.GateClose);
        GetSnappedSnappers()[0].GetComponent<Collider2D>().enabled = true;
        m_TopParticles.Play();
        m_Audio?.Stop();
        m_Audio = null;
    }
    private void ToggleColliders(bool enable)
    {
        var colliders = m_ChamberFloor.GetComponentsInChildren<Collider2D>();
        foreach (var collider in colliders)
        {
            collider.enabled = enable;
            // Every collider is first set to the requested state. When enabling, MetalStackSH
            // colliders flagged m_InMiddle are then switched back off.
            if (collider.GetComponent<MetalStackSH>() != null && enable && collider.GetComponent<MetalStackSH>().m_InMiddle)
            {
                collider.enabled = false;
            }
        }
    }
}
