/*
 * A swing that loops its animation and a looping sound while something sits on it. When the rider
 * leaves, it goes back to idle and pauses the sound. A rider is turned to face the configured
 * direction on snap, and again on silent snap.
 */
using DG.Tweening;
using UnityEngine;

public class Swing : SnapperHolderAnimation
{
    [SerializeField]
    protected Animation m_Animation;

    [SerializeField]
    protected HorseSnapDirection m_Direction;

    private const string m_LoopAnimation = "SwingLoop";
    private const string m_IdleAnimation = "SwingIdle";

    /// <summary>
    /// Created in Init. The null-conditional calls below do nothing if Init has not run.
    /// </summary>
    private AudioElement m_AudioLoop;

    protected override void Init()
    {
        base.Init();

        m_AudioLoop = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor3.Swings, transform, true,
            new Volume(0.75F));
    }

    protected void OnEnable()
    {
        // After re-enabling, the loop animation resumes if a rider is still seated.
        if (GetAnySnappedSnapper() != null)
        {
            m_Animation.CrossFade(m_LoopAnimation, 0.1F);
        }
    }

    public override void Snap(Snapper snapper)
    {
        if (m_Direction == HorseSnapDirection.Right)
        {
            // Facing is set before base.Snap, so the rider is already turned when the snap runs.
            snapper.GetParentObject().Run<FlipObjectDragger>((d) => { d.SetFlip(true); });
        }
        else if (m_Direction == HorseSnapDirection.Left)
        {
            snapper.GetParentObject().Run<FlipObjectDragger>((d) => { d.SetFlip(false); });
        }
        base.Snap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        // A long 1.3 second fade eases the swing into motion, and the loop sound is unpaused.
        m_Animation.CrossFade(m_LoopAnimation, 1.3F);
        m_AudioLoop?.Pause(false);

        if (m_Direction == HorseSnapDirection.Right)
        {
            snapper.GetParentObject().Run<FlipObjectDragger>((d) => { d.SetFlip(true); });
            return;
        }
        
        if (m_Direction == HorseSnapDirection.Left)
        {
            snapper.GetParentObject().Run<FlipObjectDragger>((d) => { d.SetFlip(false); });
        }
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        // A near-instant fade stops the swing as soon as the rider leaves.
        m_Animation.CrossFade(m_IdleAnimation, 0.01F);

        m_AudioLoop?.Pause(true);
    }

    public override void ResetState()
    {
        base.ResetState();

        m_AudioLoop?.Pause(true);
    }
}
