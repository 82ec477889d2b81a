/*
 * Sink whose tap toggle also plays the tap animation and a squeak that matches the new open state;
 * both are skipped while the tap animation is still playing.
 */
using UnityEngine;

public class DwarfBedroom_Sink : Sink
{
    [SerializeField]
    protected Animation m_Anim;
    protected override void TogglePouring()
    {
        base.TogglePouring();
        if(!m_Anim.IsPlaying("DwarfBedroom_WaterTap"))
        {
            m_Anim.Play();
            SoundManager.Instance.CreateAudio(m_IsOpen ? CastleSounds.Floor3.HandleSqueakOpen : CastleSounds.Floor3.HandleSqueakClose, 0, false, transform, true, null);
        }
    }
}
