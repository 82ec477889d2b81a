/*
 * A scroll button for a Closet: pressing registers its direction and releasing removes it, each
 * with sounds.
 */
using UnityEngine;

public class ClosetButton: PushUpInsideDoubleImageButton
{
    [SerializeField] protected Closet m_Closet;
    [SerializeField] protected float m_Direction;

    protected override void TouchEnters(Vector3 mousePosition)
    {
        base.TouchEnters(mousePosition);
        // The button's own hash code is the key, so two held buttons count separately and their
        // directions add up.
        m_Closet.StartScroll(m_Direction, GetHashCode());
        SoundManager.Instance.CreateAudio(CastleSounds.Floor3.PianoOpen, 0, false, transform);
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);
    }

    protected override void TouchExits(Vector3 mousePosition)
    {
        base.TouchExits(mousePosition);
        m_Closet.StopScroll(m_Direction, GetHashCode());
        SoundManager.Instance.CreateAudio(CastleSounds.Floor3.PianoClose, 0, false, transform);
    }
}
