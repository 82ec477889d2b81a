/*
 * Ties the drill's animation and looping drill sound to use. Pressing it or a silent mount plays
 * the process animation and resumes the loop. Releasing it or unmounting returns it to idle and
 * pauses the loop.
 */
using UnityEngine;

public class Drill : ArmsUpMount
{
    [SerializeField] protected Animation m_Animation;

    private const string m_IdleAnimation = "Drill_Idle";
    private const string m_ProcesseAnimation = "Drill_Process";

    private AudioElement m_DrillAudio;
    protected override void Init()
    {
        base.Init();
        // The loop is attached to this transform, and the null-conditional calls below tolerate it
        // not being created.
        m_DrillAudio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.DwarfDrillLoop, this.transform);
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        m_Animation.Play(m_ProcesseAnimation);
        m_DrillAudio?.Pause(false);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        m_Animation.Play(m_IdleAnimation);
        m_DrillAudio?.Pause(true);

        base.ActionUp(mousePosition);
    }

    public override void OnMountedSilent(CharacterTrigger trigger)
    {
        base.OnMountedSilent(trigger);

        m_Animation.Play(m_ProcesseAnimation);
        m_DrillAudio?.Pause(false);
    }

    public override void OnUnMounted(CharacterTrigger ct)
    {
        m_Animation.Play(m_IdleAnimation);
        m_DrillAudio?.Pause(true);

        base.OnUnMounted(ct);
    }
}
