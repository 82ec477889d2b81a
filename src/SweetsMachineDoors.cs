/*
 * Slides the ice cream machine's doors with one clip: pressing plays it backwards from its end,
 * and releasing plays it forwards from its start, each with a slide sound. Nothing happens while
 * the machine holds an ice cream.
 */
using UnityEngine;

public class SweetsMachineDoors : InteractableObject
{
    [SerializeField]
    protected SweetsMachine m_Machine;

    [SerializeField]
    protected Animation m_Animation;

    private const string m_DoorsAnimation = "SweetsMachine_IceCreamDoors";

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        if (m_Machine.GetAnySnappedSnapper() == null)
        {
            // Another clip playing on this Animation blocks the doors. The door clip itself does
            // not block, and is restarted from its end.
            if (m_Animation.isPlaying && !m_Animation.IsPlaying(m_DoorsAnimation))
                return;

            m_Animation[m_DoorsAnimation].normalizedTime = 1.0f;
            m_Animation[m_DoorsAnimation].speed = -1.0f;
            m_Animation.Play(m_DoorsAnimation);
            SoundManager.Instance.CreateAudio(MountainSounds.Floor2.IceMachineDoorSlide, 0.0f, false, transform);
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);

        if (m_Machine.GetAnySnappedSnapper() == null)
        {
            if (m_Animation.isPlaying && !m_Animation.IsPlaying(m_DoorsAnimation))
                return;

            // Playing forward from 0 reverses the press motion, again from a fixed start
            // regardless of where the clip was.
            m_Animation[m_DoorsAnimation].normalizedTime = 0.0f;
            m_Animation[m_DoorsAnimation].speed = 1.0f;
            m_Animation.Play(m_DoorsAnimation);
            SoundManager.Instance.CreateAudio(MountainSounds.Floor2.IceMachineDoorSlide, 0.0f, false, transform);
        }
    }
}
