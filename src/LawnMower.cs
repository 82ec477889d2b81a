/*
 * Drives a mower prop's clip, engine sound loops and wheel spin from a caller-chosen
 * LawnMowerState. Init creates two sound loops on this transform, OnEnable forces Idle, and
 * SetAnimationState sets the clip speed and which loops play. Entering PressedLawnMoving from a
 * rested pitch starts a ramp that FixedUpdate advances each physics step, raising the main loop's
 * pitch from 0.6 to about 1.0 over roughly one second. While the object is held, ActionStay turns
 * both wheels with the pointer's x.
 */
using UnityEngine;

public class LawnMower : InteractableObject
{
    [SerializeField]
    protected Animation m_Animation;
    [SerializeField]
    protected Transform m_Wheel1;
    [SerializeField]
    protected Transform m_Wheel2;

    private const string m_IdleAnimation = "LawnMowerPressed";
    private const string m_PressedAnimation = "LawnMowerIdle";

    private AudioElement m_AudioLoop;
    private AudioElement m_AudioLoopSlow;

    protected override void Init()
    {
        base.Init();

        m_AudioLoop = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor2.LawnMover, transform);
        m_AudioLoopSlow = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor2.LawnMoverSlow, transform);
    }
    protected void OnEnable()
    {
        SetAnimationState(LawnMowerState.Idle);
    }
    public void SetAnimationState(LawnMowerState s)
    {
        switch (s) {
            case LawnMowerState.Idle:
                m_Animation.Play(m_IdleAnimation);

                // The ?. guards skip the loops while they are still unset.
                m_AudioLoop?.Pause(true);
                m_AudioLoopSlow?.Pause(true);

                // Idle and Pressed put the pitch ramp at rest, because FixedUpdate only acts while
                // m_Pitch is below 1.
                m_Pitch = 1.0f;
                break;
            case LawnMowerState.Pressed:
                m_Animation.Play(m_PressedAnimation);
                m_Animation[m_PressedAnimation].speed = 2.0f;

                m_AudioLoop?.Pause(true); 
                m_AudioLoopSlow?.Pause(false);

                m_AudioLoopSlow?.SetParameter(new Volume(1.0f));

                m_Pitch = 1.0f;
                break;
            case LawnMowerState.PressedLawnMoving:
                m_Animation.Play(m_PressedAnimation);
                m_Animation[m_PressedAnimation].speed = 5.0f;

                m_AudioLoop?.Pause(false);
                m_AudioLoopSlow?.Pause(false);

                // While moving, the slow loop stays audible under the main loop at half volume.
                m_AudioLoopSlow?.SetParameter(new Volume(0.5f));

                // The ramp restarts only from a rested state, so repeated PressedLawnMoving calls
                // mid-ramp don't send the pitch back down.
                if (m_Pitch == 1.0f)
                    m_Pitch = 0.0f;

                break;
        }
    }
    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        // The angle is proportional to pointer x: x = 0.5 gives -150 degrees around z.
        m_Wheel1.transform.localEulerAngles = new Vector3(0, 0, mousePosition.x * -300.0f);
        m_Wheel2.transform.localEulerAngles = new Vector3(0, 0, mousePosition.x * -300.0f);
    }

    protected float m_Pitch = 1.0f;

    protected void FixedUpdate()
    {
        // Each step adds fixedDeltaTime, so from 0 the ramp passes 1 after about one second of
        // physics time; at m_Pitch 0.5 the pitch is 0.6 + 0.2 = 0.8.
        if (m_Pitch < 1.0f) {
            m_Pitch += Time.fixedDeltaTime;
            m_AudioLoop?.SetParameter(new AudioPitch(0.6f + 0.4f * m_Pitch));
        }
    }
}
