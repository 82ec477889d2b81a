/*
 * Spins a globe while it is dragged. Horizontal mouse movement sets an animator "Speed" and the
 * volume of a looping spin sound. On release, a coroutine eases the speed to zero and then stops
 * the sound. ActionDown creates the audio loop that the later calls adjust.
 */
using UnityEngine;
using System.Collections;

public class GaublysSpinner : InteractableObject
{
    [SerializeField]
    protected float m_MaxSpeed = 12;

    private float m_CurrentSpeed;

    private float m_TargetSpeed;

    private Animator m_Animator;

    private AudioElement m_Audio;

    protected override void Init()
    {
        m_Animator = GetComponent<Animator>();
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        // Cancels a slowdown still running from the previous release, so it no longer drives
        // Speed.
        StopAllCoroutines();

        m_Audio?.Stop();
        m_Audio = SoundManager.Instance.CreateAudioLoop(CastleSounds.Floor3.GlobeSpin, transform, true, new PauseStopTime(0.5f), new Volume(0.0f));
        m_Audio.Pause(false);
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        m_CurrentSpeed = Input.GetAxis("Mouse X") * 3;
        // Example: a Mouse X of 5 gives 15, which is clamped to 12, so the volume is |12/12| = 1.
        m_CurrentSpeed = Mathf.Clamp(m_CurrentSpeed, m_MaxSpeed * -1, m_MaxSpeed);
        m_Animator.SetFloat("Speed", m_CurrentSpeed);
        
        m_Audio?.SetParameter(new Volume(Mathf.Abs(m_CurrentSpeed / m_MaxSpeed)));
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_TargetSpeed = 0;
        StartCoroutine(SlowDown());
    }

    IEnumerator SlowDown()
    {        
        while (m_CurrentSpeed != m_TargetSpeed)
        {            
            // Speed falls by 4 per second, so from 12 it takes 3 s to reach zero.
            m_CurrentSpeed = Mathf.MoveTowards(m_CurrentSpeed, m_TargetSpeed, Time.deltaTime * 4);
            m_Animator.SetFloat("Speed", m_CurrentSpeed);
            m_Audio?.SetParameter(new Volume(Mathf.Abs(m_CurrentSpeed / m_MaxSpeed)));
            yield return null;
        }

        m_Audio?.Stop();
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Audio?.Stop();
    }
}
